/*
 * Holds one logged query's time and its acknowledgement state. The entry counts as acknowledged
 * only after the expected number of Acknowledge calls and at least one WasPersisted call, in
 * either order.
 */
using System;

namespace LocalGPRSserver
{
    internal class QueryLogData
    {
        /// <summary>
        /// Remaining feedbackers: with 2 expected, two Acknowledge calls reach 0. Extra calls go
        /// below 0, which still counts.
        /// </summary>
        private int m_AcknowledgeState;

        internal DateTime QueryTime { get; private set; }
        private bool m_Persisted = false;

        internal QueryLogData(DateTime queryTime, int noOfFeedbackers)
        {
            this.QueryTime = queryTime;
            this.m_AcknowledgeState = noOfFeedbackers;
        }

        internal void WasPersisted(out bool allAcknowledged)
        {
            m_Persisted = true;
            allAcknowledged = this.Acknowledged;
        }

        internal void Acknowledge(out bool allAcknowledged)
        {
            m_AcknowledgeState--;
            allAcknowledged = this.Acknowledged;
        }

        internal bool Acknowledged
        {
            get
            {
                return m_AcknowledgeState <= 0 && m_Persisted;
            }
        }
    }
}
