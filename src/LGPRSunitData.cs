/*
 * Tracks, per unit, which T17 sequence numbers and T33 telegrams have been queried and which are
 * completed. Each query is logged with a query time and a number of expected feedbackers. Feedback
 * calls count acknowledgements, and FeedbackAfterPersist marks every pending entry as persisted;
 * an entry counts as acknowledged only once both have happened. When an entry becomes
 * acknowledged, FeedbackUpdate advances the LatestCompleted timestamp through the oldest
 * query-time groups whose entries are all acknowledged, and moves those entries from the pending
 * dictionaries into the handled collections. The doPersist outputs tell the caller that this state
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LocalGPRSserver
{
    internal class LGPRSunitData
    {
        /// <summary>
        /// Query time of the newest group of T17 queries that completed; it stays DateTime.MinValue
        /// until the first group completes.
        /// </summary>
        internal DateTime LatestCompletedT17query { get; set; }
        internal SortedSet<long> HandledT17SequenceNumbers { get; set; }
        internal SortedSet<long> QueriedT17SequenceNumbers { get; set; }
        /// <summary>
        /// Pending T17 queries keyed by sequence number, each with its query time and
        /// acknowledgement state. Entries are removed once their group completes, while
        /// QueriedT17SequenceNumbers keeps every sequence number that was ever logged.
        /// </summary>
        internal Dictionary<long, QueryLogData> LoggedT17SequenceNumbers { get; set; }
        internal DateTime LatestCompletedT33query { get; set; }
        internal List<string> HandledT33s { get; set; }
        /// <summary>
        /// Pending T33 queries keyed by the fingerprint from GetT33fingerprint; completed ones move
        /// into HandledT33s.
        /// </summary>
        internal Dictionary<string, QueryLogData> QueriedNotYetHandledT33s { get; set; }

        internal LGPRSunitData()
        {
            LatestCompletedT17query = DateTime.MinValue;
            HandledT17SequenceNumbers = new SortedSet<long>();
            QueriedT17SequenceNumbers = new SortedSet<long>();
            LoggedT17SequenceNumbers = new Dictionary<long, QueryLogData>();
            LatestCompletedT33query = DateTime.MinValue;
            HandledT33s = new List<string>();
            QueriedNotYetHandledT33s = new Dictionary<string, QueryLogData>();
        }

        /// <summary>
        /// Only the first query of a sequence number creates a log entry. A repeat query keeps the
        /// original query time and feedbacker count, so the entry stays in the group of its first
        /// query.
        /// </summary>
        internal void LogT17Query(List<long> usedSequenceNumbers, DateTime queryTime, int noOfFeedbackers)
        {
            foreach (long sequenceNo in usedSequenceNumbers)
            {
                if (!QueriedT17SequenceNumbers.Contains(sequenceNo))
                    QueriedT17SequenceNumbers.Add(sequenceNo);
                if (!LoggedT17SequenceNumbers.ContainsKey(sequenceNo))
                    LoggedT17SequenceNumbers.Add(sequenceNo, new QueryLogData(queryTime, noOfFeedbackers));
            }
        }

        internal void LogT33Query(List<string> queriedT33s, DateTime queryTime, int noOfFeedbackers)
        {
            foreach (string queriedT33 in queriedT33s)
                if (!QueriedNotYetHandledT33s.ContainsKey(queriedT33))
                    QueriedNotYetHandledT33s.Add(queriedT33, new QueryLogData(queryTime, noOfFeedbackers));
        }

        /// <summary>
        /// A T33 is new when its fingerprint is neither handled nor still pending.
        /// </summary>
        internal bool IsT33new(byte[] t33, out string fingerPrint)
        {
            fingerPrint = GetT33fingerprint(t33);
            return IsT33new(fingerPrint);
        }

        internal bool IsT33new(string fingerPrint)
        {
            return !HandledT33s.Contains(fingerPrint) && !QueriedNotYetHandledT33s.ContainsKey(fingerPrint);
        }

        /// <summary>
        /// The telegram is parsed and its listed fields are joined without separators. Two
        /// telegrams whose listed fields are equal get the same fingerprint, whatever their other
        /// bytes.
        /// </summary>
        internal static string GetT33fingerprint(byte[] source)
        {
            RMMPlus.Telegrams.Telegram_33 telegram_33 = new RMMPlus.Telegrams.Telegram_33(source);
            return
                telegram_33.ControllerSWversion +
                telegram_33.DefaultRMMUid +
                telegram_33.DIDAinfo +
                telegram_33.PowerlineProcHWversion +
                telegram_33.PowerlineProcSWversion +
                telegram_33.RMMplusFWversion +
                telegram_33.RMMplusSWversion;
        }

        /// <summary>
        /// Each call counts one acknowledgement. Sequence numbers that are not pending are ignored
        /// and leave doPersist false. Completion is attempted only once the entry reports
        /// acknowledged, which also needs an earlier FeedbackAfterPersist.
        /// </summary>
        internal void Feedback(long sequenceNumber, out bool doPersist)
        {
            doPersist = false;
            if (LoggedT17SequenceNumbers.ContainsKey(sequenceNumber))
            {
                bool allAcknowledged;
                LoggedT17SequenceNumbers[sequenceNumber].Acknowledge(out allAcknowledged);
                if (allAcknowledged)
                    FeedbackUpdate(sequenceNumber, out doPersist);
            }
        }

        internal void Feedback(byte[] t33, out bool doPersist)
        {
            doPersist = false;

            string t33fingerprint = GetT33fingerprint(t33);
            // Fingerprints that are unknown or already completed are ignored, and doPersist stays
            // false.
            if (QueriedNotYetHandledT33s.ContainsKey(t33fingerprint))
            {
                bool allAcknowledged;
                QueriedNotYetHandledT33s[t33fingerprint].Acknowledge(out allAcknowledged);
                if (allAcknowledged)
                    FeedbackUpdate(t33fingerprint, out doPersist);
            }
        }

        /// <summary>
        /// Marks every pending T17 and T33 entry as persisted and completes those that are
        /// acknowledged as a result. doPersist is set if any FeedbackUpdate call reported a
        /// completion.
        /// </summary>
        internal void FeedbackAfterPersist(out bool doPersist)
        {
            doPersist = false;
            List<long> handleThese = new List<long>();
            bool wasPersisted;
            bool updatePersist;
            // Keys are collected first because FeedbackUpdate removes entries, and changing a
            // Dictionary while enumerating it throws.
            foreach (var item in LoggedT17SequenceNumbers)
            {
                LoggedT17SequenceNumbers[item.Key].WasPersisted(out wasPersisted);
                if (wasPersisted)
                    handleThese.Add(item.Key);
            }
            foreach (long sequenceNo in handleThese)
            {
                // An earlier FeedbackUpdate in this loop may already have removed this key as part
                // of an older group.
                if (!LoggedT17SequenceNumbers.ContainsKey(sequenceNo)) continue;
                FeedbackUpdate(sequenceNo, out updatePersist);
                if (updatePersist) doPersist = true;
            }

            List<string> handleThese2 = new List<string>();
            foreach (var item in QueriedNotYetHandledT33s)
            {
                QueriedNotYetHandledT33s[item.Key].WasPersisted(out wasPersisted);
                if (wasPersisted)
                    handleThese2.Add(item.Key);
            }
            foreach (string t33fingerprint in handleThese2)
            {
                // This is skipped for the same reason as the T17 loop above: an earlier completion
                // may already have removed the fingerprint.
                if (!QueriedNotYetHandledT33s.ContainsKey(t33fingerprint)) continue;
                FeedbackUpdate(t33fingerprint, out updatePersist);
                if (updatePersist) doPersist = true;
            }
        }

        /// <summary>
        /// Completes the oldest T17 groups. Example: pending A at t1 and B at t2 are acknowledged,
        /// C at t3 is not. Feedback on B uses t2 as the cutoff, finds A and B acknowledged, removes
        /// them and sets LatestCompletedT17query to t2. The loop then takes t3 as the next group,
        /// finds C unacknowledged and returns with doPersist true. If any entry at or before the
        /// cutoff is unacknowledged, nothing is removed and doPersist stays false.
        /// </summary>
        private void FeedbackUpdate(long sequenceNumber, out bool doPersist)
        {
            doPersist = false;

            // The sequence number is added to the handled set even when the check below returns
            // early.
            if (!HandledT17SequenceNumbers.Contains(sequenceNumber))
                HandledT17SequenceNumbers.Add(sequenceNumber);
            //Mark timestamp for farthest back-in-time feedback received for this unit.
            DateTime minQueryTimestampForFeedbackedSequenceNumber = LoggedT17SequenceNumbers[sequenceNumber].QueryTime;
            //Prepare a list containing the related sequence numbers.
            List<long> sequenceNoToMarkAsCompleted = new List<long>();
            //Iterate over tables own LoggedT17SequenceNumbers list 
            foreach (KeyValuePair<long, QueryLogData> itemInLoggedList in LoggedT17SequenceNumbers)
            {
                //Test if current item in list has a query timestamp or earlier
                if (itemInLoggedList.Value.QueryTime <= minQueryTimestampForFeedbackedSequenceNumber)
                {
                    //Break - not complete if acknowledge has not been received for all queries we have done so far
                    if (!itemInLoggedList.Value.Acknowledged) return;
                    //If the queried item is acknowledged, we will mark this as completed.
                    sequenceNoToMarkAsCompleted.Add(itemInLoggedList.Key);
                }
            }
            //We will only get here in case that we have now received acknowledge for all queries we have done so far.
            doPersist = true;

            LatestCompletedT17query = minQueryTimestampForFeedbackedSequenceNumber;
            foreach (long sequenceNo in sequenceNoToMarkAsCompleted)
            {
                if (!HandledT17SequenceNumbers.Contains(sequenceNo))
                    HandledT17SequenceNumbers.Add(sequenceNo);
                LoggedT17SequenceNumbers.Remove(sequenceNo);
            }

            //By now we have fixed query group number one. If there are more groups let's repeatedly go for this again.
            while (true)
            {
                if (LoggedT17SequenceNumbers.Count == 0) return;

                //Mark timestamp for farthest back-in-time query that has been done for this unit.
                minQueryTimestampForFeedbackedSequenceNumber = LoggedT17SequenceNumbers.ElementAt(0).Value.QueryTime;
                // Finds the oldest remaining query time. Only entries at exactly that time form
                // the next group, so a later group completes only after every earlier one has.
                foreach (KeyValuePair<long, QueryLogData> itemInLoggedList in LoggedT17SequenceNumbers)
                    if (itemInLoggedList.Value.QueryTime < minQueryTimestampForFeedbackedSequenceNumber)
                        minQueryTimestampForFeedbackedSequenceNumber = itemInLoggedList.Value.QueryTime;

                sequenceNoToMarkAsCompleted.Clear();
                foreach (KeyValuePair<long, QueryLogData> itemInLoggedList in LoggedT17SequenceNumbers)
                {
                    //Test if the current item in list has a query timestamp or earlier
                    if (itemInLoggedList.Value.QueryTime <= minQueryTimestampForFeedbackedSequenceNumber)
                    {
                        //Stop - not complete if acknowledge has not been received for all queries we have done so far
                        if (!itemInLoggedList.Value.Acknowledged) return;
                        //If the queried item is acknowledged, we will mark this as completed.
                        sequenceNoToMarkAsCompleted.Add(itemInLoggedList.Key);
                    }
                }
                //We will only get here in case that we have now received acknowledge for all queries we have done so far.
                LatestCompletedT17query = minQueryTimestampForFeedbackedSequenceNumber;
                foreach (long sequenceNo in sequenceNoToMarkAsCompleted)
                {
                    if (!HandledT17SequenceNumbers.Contains(sequenceNo))
                        HandledT17SequenceNumbers.Add(sequenceNo);
                    LoggedT17SequenceNumbers.Remove(sequenceNo);
                }
            }
        }

        /// <summary>
        /// Uses the same group-completion steps as the T17 overload, applied to pending T33
        /// fingerprints and LatestCompletedT33query.
        /// </summary>
        private void FeedbackUpdate(string t33fingerprint, out bool doPersist)
        {
            doPersist = false;

            // As in the T17 overload, the fingerprint is recorded as handled even if completion
            // stops below.
            if (!HandledT33s.Contains(t33fingerprint))
                HandledT33s.Add(t33fingerprint);
            DateTime minQueryTimestampForT33 = QueriedNotYetHandledT33s[t33fingerprint].QueryTime;

            List<string> t33fingerprintToMarkAsCompleted = new List<string>();
            foreach (var queriedT33 in QueriedNotYetHandledT33s)
            {
                if (queriedT33.Value.QueryTime <= minQueryTimestampForT33)
                {
                    // A single unacknowledged T33 queried at or before the cutoff stops
                    // completion, and nothing is removed.
                    if (!queriedT33.Value.Acknowledged) return;
                    t33fingerprintToMarkAsCompleted.Add(queriedT33.Key);
                }
            }
            doPersist = true;

            LatestCompletedT33query = minQueryTimestampForT33;
            foreach (var completedFingerprint in t33fingerprintToMarkAsCompleted)
            {
                if (!HandledT33s.Contains(completedFingerprint))
                    HandledT33s.Add(completedFingerprint);
                QueriedNotYetHandledT33s.Remove(completedFingerprint);
            }

            while (true)
            {
                if (QueriedNotYetHandledT33s.Count == 0) return;
                // This starts from any remaining entry and is lowered to the oldest query time by
                // the scan below.
                minQueryTimestampForT33 = QueriedNotYetHandledT33s.ElementAt(0).Value.QueryTime;
                foreach (var queriedT33 in QueriedNotYetHandledT33s)
                    if (queriedT33.Value.QueryTime < minQueryTimestampForT33)
                        minQueryTimestampForT33 = queriedT33.Value.QueryTime;

                t33fingerprintToMarkAsCompleted.Clear();
                foreach (var queriedT33 in QueriedNotYetHandledT33s)
                {
                    if (queriedT33.Value.QueryTime <= minQueryTimestampForT33)
                    {
                        if (!queriedT33.Value.Acknowledged) return;
                        t33fingerprintToMarkAsCompleted.Add(queriedT33.Key);
                    }
                }

                LatestCompletedT33query = minQueryTimestampForT33;
                foreach (var completedFingerprint in t33fingerprintToMarkAsCompleted)
                {
                    if (!HandledT33s.Contains(completedFingerprint))
                        HandledT33s.Add(completedFingerprint);
                    QueriedNotYetHandledT33s.Remove(completedFingerprint);
                }
            }
        }

    }
}
