using System;
using System.Globalization;
using System.Linq;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Holds on to account information.
    /// </summary>
    public class AccountInfo
    {
        /// <summary>
        /// The account (or CDS user) id.
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// First name of the CDS user
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Last name of the CDS user
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Birthday of the CDS user
        /// </summary>
        public DateTime Birthday { get; set; }

        /// <summary>
        /// Gender of the CDS user
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// Language used by the user in the CDS website.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Organization of the CDS user.
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        /// Address of the CDS user.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Zip code/area of the CDS user address.
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// City name of the CDS user address.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Country name  code of the CDS user address.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Land line phone of the CDS user address.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Cell phone number of the CDS user.
        /// </summary>
        public string CellPhone { get; set; }

        /// <summary>
        /// Activity field of the CDS user.
        /// </summary>
        public string ActivityField { get; set; }

        /// <summary>
        /// Url of the avatar of the CDS user.
        /// </summary>
        public string AvatarUrl { get; set; }

        /// <summary>
        /// The default admin's content pool of the CDS user.
        /// </summary>
        public long DefaultAdminPoolId { get; set; }

        /// <summary>
        /// Boolean indicating whether the CDS user wants newsletter or not.
        /// </summary>
        public bool? WantsNewsletter { get; set; }

        /// <summary>
        /// The notification settings bits.
        /// </summary>
        public int NotificationSettings { get; set; }

        /// <summary>
        /// Defines which sport UI needs to be initiated.
        /// </summary>
        public LicenseSportInfo LicenseSportInitiated { get; set; }

        /// <summary>
        /// Source of the web page indicating which languages to show (Japanese specifically).
        /// </summary>
        public string WebSource { get; set; }

        /// <summary>
        /// The default user alias of the CDS user.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The email (or login) of the CDS user.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Boolean indicating whether the CDS user is locked out or not.
        /// </summary>
        public bool IsLockedOut { get; set; }

        /// <summary>
        /// Date of the last login.
        /// </summary>
        public DateTime LastLoginDate { get; set; }

        /// <summary>
        /// Creation date of the CDS user account.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Default avatar background color
        /// </summary>
        public string DefaultAvatarBackgroundColor
        {
            get
            {
                // The colour is derived from UserName alone, so renaming a user changes their
                // default colour.
                return GetDefaultAvatarBackgroundColor(UserName);
            }
        }

        /// <summary>
        /// Default avatar letter/initial.
        /// </summary>
        public string AvatarInitial
        {
            get
            {
                // This returns an empty string when UserName is null or empty.
                return GetAvatarInitial(UserName);
            }
        }

        /// <summary>
        /// Display name of the CDS user.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return UserName;
            }
        }

        /// <summary>
        /// Full name of the CDS user.
        /// </summary>
        public string FullName
        {
            get
            {
                // If both names are null or blank, this falls back to UserName, which may itself
                // be null.
                string fullName = (FirstName + " " + LastName).Trim();
                if (!string.IsNullOrEmpty(fullName))
                {
                    return fullName;
                }
                return UserName;
            }
        }

        /// <summary>
        /// Full email of the CDS user, combining his/her first/last name with login.
        /// </summary>
        public string FullEmail
        {
            get
            {
                // Double quotes inside the name become single quotes so they cannot end the quoted
                // display name early, e.g. Jo "J" Lee becomes "Jo 'J' Lee" <email>.
                string fullName = (FirstName + " " + LastName).Trim().Replace('"', '\'');
                if (!string.IsNullOrEmpty(fullName))
                {
                    return "\"" + fullName + "\" <" + Email + ">";
                }
                // With no name, the bare Email is returned, which may be null.
                return Email;
            }
        }

        /// <summary>
        /// Default culture info of the CDS user.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                // With no language, the current thread culture is used.
                if (string.IsNullOrEmpty(Language))
                {
                    return CultureInfo.CurrentCulture;
                }
                try
                {
                    // The first attempt is "language-country", e.g. "fr-CA". A null Country gives
                    // "fr-", which the constructor rejects, so the language-only fallback runs.
                    return new CultureInfo(string.Format("{0}-{1}",
                                                         Language,
                                                         Country));
                }
                catch (Exception)
                {
                    try
                    {
                        // This is the second attempt, using the language alone.
                        return new CultureInfo(Language);
                    }
                    catch (Exception)
                    {
                        // If neither culture name is accepted, the thread culture is used.
                        return CultureInfo.CurrentCulture;
                    }
                }
            }
        }

        /// <summary>
        /// Default background color, computed from a user name.
        /// When no avatar picture, this is the color is automatically assigned to a given customer.
        /// </summary>
        /// <param name="userName">Used to compute the color.</param>
        /// <returns></returns>
        public static string GetDefaultAvatarBackgroundColor(string userName)
        {
            // Generate a color based on the user name.
            // Using a shortened hash code but we lost a byte here...
            int hashCode =
                !string.IsNullOrEmpty(userName)
                    ? GetDeterministicHashCode(userName)
                    : 0;

            // Turning a deterministic 32-bit into a 24 bit color code #RRGGBB
            // We leave one byte out...
            int r = (hashCode & 0xFF0000) >> 16;
            // Only the low 24 bits of the hash are used. The top byte is dropped.
            int g = (hashCode & 0x00FF00) >> 8;
            int b = hashCode & 0x0000FF;

            // Clamping to a pastel color range
            r = ConstraintColor(r, 110, 210);
            // Each channel is scaled into the range 110 to 210 rather than cut off. For example,
            // 0xFF maps to 110 + (int)(255 × 100 / 256) = 209.
            g = ConstraintColor(g, 110, 210);
            b = ConstraintColor(b, 110, 210);

            // The result is upper-case hex "#RRGGBB". A null or empty name uses hash 0 and gives
            // "#6E6E6E".
            return string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        }

        /// <summary>
        /// The avatar's letter/initial.
        /// </summary>
        /// <param name="userName">Used to get the default one, ie the CDS user login name.</param>
        /// <returns></returns>
        public static string GetAvatarInitial(string userName)
        {
            if (!string.IsNullOrEmpty(userName))
            {
                // The initial is the first UTF-16 char, so a character outside the BMP yields only
                // half of a surrogate pair.
                return userName.Substring(0, 1);
            }
            return string.Empty;
        }

        /// <summary>
        /// Convenience method to get back the notification settings options.
        /// </summary>
        /// <returns></returns>
        public NotificationSettings GetNotificationSettings()
        {
            // This builds a fresh settings object each call, so changes to it are not written back
            // to this AccountInfo.
            return new NotificationSettings(this.NotificationSettings);
        }

        /// <summary>
        /// Unlike string.GetHashCode(), this function will always return the same result for any given input value.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static int GetDeterministicHashCode(string str)
        {
            // Overflow wraps by design. unchecked keeps it from throwing in a checked build.
            unchecked
            {
                int hash1 = (5381 << 16) + 5381;
                int hash2 = hash1;

                // Even-indexed chars feed hash1 and odd-indexed chars feed hash2. An odd-length
                // string breaks out before reading past its end.
                for (int i = 0; i < str.Length; i += 2)
                {
                    hash1 = ((hash1 << 5) + hash1) ^ str[i];
                    if (i == str.Length - 1)
                        break;
                    hash2 = ((hash2 << 5) + hash2) ^ str[i + 1];
                }

                // The result depends only on the characters, so it stays the same across processes
                // and runtime versions, unlike string.GetHashCode.
                return hash1 + (hash2 * 1566083941);
            }
        }

        /// <summary>
        /// Constraints color to desired range.
        /// </summary>
        /// <param name="colorValue"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        private static int ConstraintColor(int colorValue, int min, int max)
        {
            // Both bounds are clamped to 0 to 256, and an inverted range collapses to its maximum.
            int constrainedMin = System.Math.Min(System.Math.Max(0, min), 256);
            int constrainedMax = System.Math.Max(0, System.Math.Min(max, 256));
            if (constrainedMin > constrainedMax)
            {
                constrainedMin = constrainedMax;
            }

            // For colorValue 0 to 255 the result is min + colorValue × (max − min) / 256,
            // truncated, so it never reaches max.
            return (int)(colorValue * ((constrainedMax - constrainedMin) / 256.0)) + constrainedMin;
        }
    }
}
