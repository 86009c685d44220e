using System.Runtime.Serialization;

namespace LocalGPRSserver
{
    /// <summary>
    /// Data structure for the BTStelegram for .NET/JSON serialization/deserialization
    /// </summary>
    [DataContract]
    public class BTSrootObject
    {
        /// <summary>
        /// Set by DataContract serialization through the bts property; it stays null if the JSON
        /// has no bts member.
        /// </summary>
        private Bts _bts;

        /// <remarks/>
        [DataMember]
        public Bts bts
        {
            get
            {
                return this._bts;
            }
            set
            {
                this._bts = value;
            }
        }
    }//eoc BTSrootObject
}//eons LocalGPRSserver
