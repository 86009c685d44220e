using System;

namespace LocalGPRSserver
{
    /// <summary>
    /// A command for one container, sent by LGPRSserver.ExecuteCommand as a task on the RmmPlus
    /// task service
    /// </summary>
    public class ContainerCommandByLGPRS
    {
        /// <summary>
        /// Container ID
        /// </summary>
        public string ContainerID { get; set; }

        /// <summary>
        /// The command to execute
        /// </summary>
        public ContainerCommands Command { get; set; }

        /// <summary>
        /// The setpoint for the ChangeXxxSetpoint commands, the EfficiencyModeType number for
        /// SetEfficiencyMode; not used by the other commands
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// The user the task service records for the task
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="containerID"></param>
        /// <param name="command"></param>
        /// <param name="value"></param>
        /// <param name="userID"></param>
        public ContainerCommandByLGPRS(string containerID, ContainerCommands command, double value = 0.0, int userID = 0)
        {
            ContainerID = containerID;
            Command = command;
            Value = value;
            UserID = userID;
        }
    }//eoc ContainerCommandByLGPRS
}//eons LocalGPRSserver
