namespace Renmevik.ViewModel.Session.Resources {
    /// <summary>
    ///    Ressource de chaîne fortement typée, utilisée pour les recherches de chaînes traduites.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SessionCommonViewModelStrings {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SessionCommonViewModelStrings() {
        }

        /// <summary>
        ///    Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Renmevik.ViewModel.Session.Resources.SessionCommonViewModelStrings", typeof(SessionCommonViewModelStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///    Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///    les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Page suivante.
        /// </summary>
        public static string IDS_NEXT_PAGE {
            get {
                return ResourceManager.GetString("IDS_NEXT_PAGE", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string IDS_OK {
            get {
                return ResourceManager.GetString("IDS_OK", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Page précédente.
        /// </summary>
        public static string IDS_PREVIOUS_PAGE {
            get {
                return ResourceManager.GetString("IDS_PREVIOUS_PAGE", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Le quota d&apos;activation est atteint..
        /// </summary>
        public static string IDS_SIGNIN_ACTIVATIONQUOTAREACHED {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_ACTIVATIONQUOTAREACHED", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Il semble que l&apos;horloge de votre ordinateur ne soit pas à l&apos;heure. Veuillez vérifier l&apos;heure et la date.
        /// </summary>
        public static string IDS_SIGNIN_CLOCKMISMATCH {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_CLOCKMISMATCH", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Licence manquante..
        /// </summary>
        public static string IDS_SIGNIN_LICENSEMISSING {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_LICENSEMISSING", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Veuillez utiliser notre interface de gestion des périphériques pour définir les appareils associés à ce compte.
        /// </summary>
        public static string IDS_SIGNIN_MANAGEDEVICES {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_MANAGEDEVICES", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Le produit RenmevikTV n&apos;est pas activé sur votre ordinateur. Pour l&apos;activer, veuillez visiter notre site.
        /// </summary>
        public static string IDS_SIGNIN_PRODUCTNOTALLOWED {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_PRODUCTNOTALLOWED", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Votre abonnement a expiré, vous ne pouvez donc plus utiliser RenmevikTV. Pour renouveler votre abonnement, veuillez vous rendre sur notre site.
        /// </summary>
        public static string IDS_SIGNIN_SUBSCRIPTIONEXPIRED {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_SUBSCRIPTIONEXPIRED", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Votre période d&apos;essai a expiré. Pour continuer à utiliser RenmevikTV, veuillez vous abonner sur notre site.
        /// </summary>
        public static string IDS_SIGNIN_TRIALEXPIRED {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_TRIALEXPIRED", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Le quota de votre période d&apos;essai est atteint. Pour continuer à utiliser RenmevikTV, veuillez vous abonner sur notre site.
        /// </summary>
        public static string IDS_SIGNIN_TRIALQUOTAREACHED {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_TRIALQUOTAREACHED", resourceCulture);
            }
        }

        /// <summary>
        ///    Recherche une chaîne localisée semblable à Votre appareil est déjà associé à un autre compte d&apos;utilisateur. Veuillez contacter votre administrateur.
        /// </summary>
        public static string IDS_SIGNIN_WITHANOTHERACCOUNT {
            get {
                return ResourceManager.GetString("IDS_SIGNIN_WITHANOTHERACCOUNT", resourceCulture);
            }
        }
    }
}
