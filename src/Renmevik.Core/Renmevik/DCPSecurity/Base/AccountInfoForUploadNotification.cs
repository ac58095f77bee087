using System;
using System.Globalization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// This is a slim account view that holds only what an upload notification needs.
    /// </summary>
    public class AccountInfoForUploadNotification
    {
        /// <summary>
        /// user id of CDS
        /// </summary>
        public int AccountId { get; set; }


        /// <summary>
        /// User email for notification
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// lanuage
        /// </summary>
        public string Language { get; set; }
        
        /// <summary>
        /// Default culture info of the CDS user.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {                
                try
                {
                    // A null Language makes the CultureInfo constructor throw
                    // ArgumentNullException, and an unknown name is also rejected.
                    return new CultureInfo(Language); 
                }
                catch (Exception)
                {
                    // Any failure falls back to the current thread culture.
                    return CultureInfo.CurrentCulture;
                }
            }
        }    
    }
}
