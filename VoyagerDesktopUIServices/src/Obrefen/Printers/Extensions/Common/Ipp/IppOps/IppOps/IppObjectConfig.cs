using Obrefen.Printers.Extensions.Common.Ipp.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The IppObjectConfig allows setting more configuration information at the IppObject level.
    /// 
    /// </summary>
    public class IppObjectConfig
    {
        /// <summary>
        /// In minutes; stays 0 when ConnectionTimeOutInterval is never set.
        /// </summary>
        internal double connectionTimeOutInterval;
        internal bool _eventLoggingOn = false;

        internal iCertificateAccept certificateAccept;
        /// <summary>
        /// Set together with certificateAccept by the two methods below, so the last call decides
        /// which choice the IppObject constructor applies.
        /// </summary>
        internal bool exceptAllCertificates = false;



       /// <summary>
        /// Set's the timeOut interval, in minutes.
       /// </summary>
        public double ConnectionTimeOutInterval { set { connectionTimeOutInterval = value; } }


        /// <summary>
        /// Allows the user to set a method instance that resides on the user's side of the library.
        /// 
        /// This is the preferred way of doing this.
        /// </summary>
        /// <param name="certificateAccept"></param>
        public void setUserAcceptCertificate(iCertificateAccept certificateAccept){
            // Choosing a user callback turns off accept-all; acceptAllCertificates does the
            // reverse.
            this.certificateAccept = certificateAccept;
            this.exceptAllCertificates = false;
        }

        /// <summary>
        /// Allows the user to specify that they would like all certificates accepted as valid
        /// </summary>
        public void acceptAllCertificates(){
            this.certificateAccept = null;
            this.exceptAllCertificates = true;
        }

    }
}
