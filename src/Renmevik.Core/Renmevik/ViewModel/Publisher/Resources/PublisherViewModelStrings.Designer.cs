namespace Renmevik.ViewModel.Publisher.Resources {
    /// <summary>
    ///    Strongly-typed resource class for the publisher view models' messages
    ///    (PublisherViewModelStrings.resx beside it).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PublisherViewModelStrings {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PublisherViewModelStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Renmevik.ViewModel.Publisher.Resources.PublisherViewModelStrings", typeof(PublisherViewModelStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string IDS_ACCOUNT_APPQUOTA {
            get {
                return ResourceManager.GetString("IDS_ACCOUNT_APPQUOTA", resourceCulture);
            }
        }

        public static string IDS_ACCOUNT_EMAILBADSYNTAX {
            get {
                return ResourceManager.GetString("IDS_ACCOUNT_EMAILBADSYNTAX", resourceCulture);
            }
        }

        public static string IDS_ACCOUNT_EMAIL_EXISTS {
            get {
                return ResourceManager.GetString("IDS_ACCOUNT_EMAIL_EXISTS", resourceCulture);
            }
        }

        public static string IDS_ACCOUNT_PWDBADSYNTAX {
            get {
                return ResourceManager.GetString("IDS_ACCOUNT_PWDBADSYNTAX", resourceCulture);
            }
        }

        public static string IDS_ACCOUNT_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_ACCOUNT_UNKNOWN", resourceCulture);
            }
        }

        public static string IDS_ACCOUNT_USERBADSYNTAX {
            get {
                return ResourceManager.GetString("IDS_ACCOUNT_USERBADSYNTAX", resourceCulture);
            }
        }

        public static string IDS_ACCOUNT_USERNAME_EXISTS {
            get {
                return ResourceManager.GetString("IDS_ACCOUNT_USERNAME_EXISTS", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETRIEVE_CHANNELS {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETRIEVE_CHANNELS", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETRIEVE_COLLECTIONS {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETRIEVE_COLLECTIONS", resourceCulture);
            }
        }

        public static string IDS_CANNOTRETRIEVE_PERSONALCHANNEL {
            get {
                return ResourceManager.GetString("IDS_CANNOTRETRIEVE_PERSONALCHANNEL", resourceCulture);
            }
        }

        public static string IDS_CHANNELSTATUS_WEBEXCEPTION {
            get {
                return ResourceManager.GetString("IDS_CHANNELSTATUS_WEBEXCEPTION", resourceCulture);
            }
        }

        public static string IDS_CHANNEL_APPQUOTA {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_APPQUOTA", resourceCulture);
            }
        }

        public static string IDS_CHANNEL_BADSYNTAX {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_BADSYNTAX", resourceCulture);
            }
        }

        public static string IDS_CHANNEL_EXISTS {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_EXISTS", resourceCulture);
            }
        }

        public static string IDS_CHANNEL_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_CHANNEL_UNKNOWN", resourceCulture);
            }
        }

        public static string IDS_COLLECTION_BADSYNTAX {
            get {
                return ResourceManager.GetString("IDS_COLLECTION_BADSYNTAX", resourceCulture);
            }
        }

        public static string IDS_COLLECTION_EXISTS {
            get {
                return ResourceManager.GetString("IDS_COLLECTION_EXISTS", resourceCulture);
            }
        }

        public static string IDS_COLLECTION_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_COLLECTION_UNKNOWN", resourceCulture);
            }
        }

        public static string IDS_COLLECTION_WEBEXCEPTION {
            get {
                return ResourceManager.GetString("IDS_COLLECTION_WEBEXCEPTION", resourceCulture);
            }
        }

        public static string IDS_PERSONALACCESS_UNKNOWN {
            get {
                return ResourceManager.GetString("IDS_PERSONALACCESS_UNKNOWN", resourceCulture);
            }
        }
    }
}
