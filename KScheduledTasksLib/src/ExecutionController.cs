/*
 * Turns command-line arguments into a task through TasksTypes.TaskFactory and runs it; Init must
 * be called before Execute.
 */
using KScheduledTasksLib.Tasks;
using System;

namespace KScheduledTasksLib
{
    class ExecutionController
    {
        Task task;

        /// <summary>
        /// Index 0 is skipped because the arrays passed in hold the program path there, so Init
        /// needs at least four entries.
        /// </summary>
        const int ARG_OwnerAppName = 1;
        const int ARG_TaskType = 2;
        const int ARG_TaskID = 3;

        public TasksTypes.TASK_TYPE TaskType
        {
            get
            {
                if (task != null)
                    return task.TaskType;
                return TasksTypes.TASK_TYPE.UNKNOWN;
            }
        }
        public void Init(string[] arguments)
        {
            task = TasksTypes.TaskFactory(arguments[ARG_TaskType], arguments[ARG_OwnerAppName].Trim(new char[] { '"' }), arguments[ARG_TaskID]);
        }

        public void Execute()
        {
            task.Execute();
        }
    }
}
