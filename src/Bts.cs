/*
 * Reads a data-contract status string and converts it into a BTSstates value for callers.
 */
using System.Runtime.Serialization;
using System.ServiceModel;



namespace LocalGPRSserver
{
  [DataContract]
  public class Bts
  {
    [DataMember]
    public string status { get; set; }

    public BTSstates BTSstate
    {
      get
      {
        if (string.IsNullOrWhiteSpace(status)) return BTSstates.Unknown;
        // Matching is case-sensitive, so "Running" falls through to Unknown.
        switch (status)
        {
          case "stopped": return BTSstates.Stopped;
          case "running": return BTSstates.Active;
          case "starting": return BTSstates.Starting;
        }
        return BTSstates.Unknown;
      }
    }
  }
}
