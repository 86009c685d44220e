using System;
using LocalGPRSserver.RmmPlus.Task;

namespace LocalGPRSserver
{
    /// <summary>
    /// Returned by the CommandResult event at each change of a command's task status
    /// </summary>
    public class CommandExecutionEventArgs : EventArgs
    {
        /// <summary>
        /// Container ID
        /// </summary>
        public string ContainerID { get; set; }

        /// <summary>
        /// The command the task carries out
        /// </summary>
        public ContainerCommands Command { get; set; }

        /// <summary>
        /// The task's status on the task service
        /// </summary>
        public TaskStatus Status { get; set; }

        /// <summary>
        /// The task's description, or the error
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="containerID"></param>
        /// <param name="command"></param>
        /// <param name="status"></param>
        /// <param name="text"></param>
        public CommandExecutionEventArgs(string containerID, ContainerCommands command, TaskStatus status, string text)
        {
            ContainerID = containerID;
            Command = command;
            Status = status;
            Text = text;
        }
    }//eoc CommandExecutionEventArgs
}//eons LocalGPRSserver
