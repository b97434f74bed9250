/*
 * Wraps a tray icon with a Show/Close context menu and reports both menu choices, as well as a
 * left click on the icon, through the single sysTrayItemLeftClicked event as a MENU_ITEMS value.
 * The icon stays invisible until Show is called, and Hide can hide it again at any time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    class SystemTrayIcon : IDisposable
    {
        private NotifyIcon trayIcon;
        private ContextMenu trayMenu;

        public delegate void sysTrayItemLeftClickedHandler(MENU_ITEMS clickedItem);

        public event sysTrayItemLeftClickedHandler sysTrayItemLeftClicked;

        public enum MENU_ITEMS
        {
            SHOW,
            CLOSE
        };

        //---------------------------------------------
        public SystemTrayIcon(Icon icon, string title)
        {
            trayIcon = new NotifyIcon();
            trayMenu = new ContextMenu();
            trayMenu.MenuItems.Add(new MenuItem("Show", onShowClicked));
            trayMenu.MenuItems.Add(new MenuItem("Close", onCloseClicked));
            trayIcon.ContextMenu = trayMenu;
            trayIcon.MouseClick += new MouseEventHandler(trayIcon_MouseClick);
            trayIcon.Text = title;
            trayIcon.Icon = icon;
        }

        /// <summary>
        /// A left click acts like choosing Show; other buttons are left to the NotifyIcon, which
        /// opens the context menu on a right click.
        /// </summary>
        private void trayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (sysTrayItemLeftClicked != null)
                    sysTrayItemLeftClicked(MENU_ITEMS.SHOW);
            }
        }

        /// <summary>
        /// With no subscriber the menu choice is ignored.
        /// </summary>
        private void onShowClicked(object sender, EventArgs e)
        {
            if (sysTrayItemLeftClicked != null)
                sysTrayItemLeftClicked(MENU_ITEMS.SHOW);
        }

        private void onCloseClicked(object sender, EventArgs e)
        {
            if (sysTrayItemLeftClicked != null)
                sysTrayItemLeftClicked(MENU_ITEMS.CLOSE);
        }

        public void Show()
        {
            trayIcon.Visible = true;
        }

        public void Hide()
        {
            trayIcon.Visible = false;
        }

        /// <summary>
        /// Replaces the icon's picture with text drawn in textColor on backColor.
        /// </summary>
        public void SetTextAsIcon(string text, Font font, Color textColor, Color backColor)
        {
            using (Bitmap bitmap = new Bitmap(16, 16))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(textColor))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                graphics.Clear(backColor);
                graphics.DrawString(text, font, brush, new RectangleF(0, 0, 16, 16), format);
                trayIcon.Icon = Icon.FromHandle(bitmap.GetHicon());
            }
        }

        /// <summary>
        /// Shows a balloon tip over the icon for timeout milliseconds.
        /// </summary>
        public void showMessage(string title, string text, ToolTipIcon icon, int timeout)
        {
            trayIcon.ShowBalloonTip(timeout, title, text, icon);
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the NotifyIcon, which removes it from the tray, and its context menu.
        /// </summary>
        public void Dispose()
        {
            trayIcon.Dispose();
            trayMenu.Dispose();
        }

        #endregion
    }
}
