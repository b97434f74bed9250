// Example of the WPF grids: a window with a room grid above a log grid, filled with a few rooms and
// log records; each action button writes its event and the room's IP to the console.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.RoomManagement;
using WpfSiteKeeperControls.LogGrid.View;
using WpfSiteKeeperControls.RoomGrid.View;

namespace WpfGridsExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application application = new Application();
            RoomGridView roomGrid = new RoomGridView();
            roomGrid.Localize("Status", "Name", "Display", "Lamp hours", "Description", "Actions", "Enabled");
            roomGrid.MessageEvent += (o, e) => Console.WriteLine("Message " + e.Id);
            roomGrid.WebAccessEvent += (o, e) => Console.WriteLine("WebAccess " + e.Id);
            roomGrid.TurnOnEvent += (o, e) => Console.WriteLine("TurnOn " + e.Id);
            roomGrid.ShutDownEvent += (o, e) => Console.WriteLine("ShutDown " + e.Id);
            roomGrid.PasswordEvent += (o, e) => Console.WriteLine("Password " + e.Id);
            roomGrid.RefreshEvent += (o, e) => Console.WriteLine("Refresh " + e.Id);
            roomGrid.DeleteEvent += (o, e) => Console.WriteLine("Delete " + e.Id);
            roomGrid.PopulateRoomCollection(new List<Room>
            {
                new Room { IP = "127.0.0.11", Name = "Room 1", Description = "Answers", RoomStatus = new StatusInfo(Status.OK, "SV-551") },
                new Room { IP = "127.0.0.12", Name = "Room 2", Description = "Silent", RoomStatus = new StatusInfo(Status.ERROR, "No communication") },
                new Room { IP = "127.0.0.13", Name = "Room 3", Description = "Switched off", Enabled = false }
            }, true, false);

            LogGridView logGrid = new LogGridView();
            logGrid.PopulateLogRecordCollection(new List<LogRecord>
            {
                new LogRecord { LogID = 1, EventType = "Connection OK", Severity = "Normal", Name = "Room 1", Date = "2024-05-01", Time = "10:00:00", IP = "127.0.0.11", Details = "SV-551" },
                new LogRecord { LogID = 2, EventType = "Connection error", Severity = "High", Name = "Room 2", Date = "2024-05-01", Time = "10:00:05", IP = "127.0.0.12", Details = "No communication" }
            });

            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(logGrid, 1);
            grid.Children.Add(roomGrid);
            grid.Children.Add(logGrid);
            application.Run(new Window { Title = "WPF grids example", Width = 900, Height = 500, Content = grid });
        }
    }
}
