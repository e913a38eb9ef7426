/*
 * Named feature-tracking events are recorded through static helpers that each build a
 * TrackingDetails from a feature-name constant, optionally tag it with a module, category or
 * organizational-unit id, and submit it at once. Constants are grouped by product area in nested
 * classes, and some are internal or private so they can only be reached through these helpers.
 * Every helper calls the parameterless Submit, so none passes a dispatch object.
 */
namespace PelvaVio.Shared.FeatureTracking
{
    public static class Modules
    {
        internal const string LoginUserNamePassword = "LoginUserNamePassword";
        internal const string AddCompany = "AddCompany";
        internal const string ApproveClient = "ApproveClient";

        #region *** Portal ***

        public static class BelnoRenPortal
        {
            public const string LoginIntuitOpenId = "LoginIntuitOpenId";
            const string DownloadWindowsDesktop = "DownloadWindowsDesktop";

            #region Account

            /// <summary>
            /// Reuses the outer LoginUserNamePassword feature name and sets no module, so the
            /// submitted details carry a null Module.
            /// </summary>
            public static void TrackLogin() => new TrackingDetails(LoginUserNamePassword).Submit();

            #endregion

            /// <summary>
            /// Also leaves Module null, and this is the only way to reach the private
            /// DownloadWindowsDesktop constant.
            /// </summary>
            public static void TrackDownloadWindowsDesktop() => new TrackingDetails(DownloadWindowsDesktop).Submit();
        }

        #endregion

        #region *** Desktop ***

        public static class BelnoRenDesktop
        {
            public const string Module = "BelnoRenDesktop";
            const string AttachFile = "AttachFile";

            /// <summary>
            /// The module is set explicitly, so these events are tagged BelnoRenDesktop whatever the
            /// current context holds.
            /// </summary>
            public static void TrackAttachDoc()
                => new TrackingDetails(AttachFile).SetModule(Module).Submit();

            public static void TrackLogin()
            {
            }

            /// <summary>
            /// Shares the outer AddCompany feature name but, unlike the portal helpers, tags the
            /// event with the desktop Module.
            /// </summary>
            public static void TrackAddCompany()
                => new TrackingDetails(AddCompany).SetModule(Module).Submit();
        }

        #endregion

        #region *** General ***

        /// <summary>
        /// The caller's client string becomes the feature name and ApproveClient becomes the
        /// category, so the category is what groups these events.
        /// </summary>
        public static void TrackApproveClient(string client)
                => new TrackingDetails(client).SetCategory(ApproveClient).Submit();

        /// <summary>
        /// These three helpers differ only in feature name. The id is stored as given, null
        /// included, and no module is set.
        /// </summary>
        public static void TrackUploadFile(string id)
                => new TrackingDetails(General.UploadFile).SetOrganizationalUnitId(id).Submit();

        public static void TrackCreateFolder(string id)
                => new TrackingDetails(General.CreateFolder).SetOrganizationalUnitId(id).Submit();

        public static void TrackCreateVault(string id)
                => new TrackingDetails(General.CreateVault).SetOrganizationalUnitId(id).Submit();

        public static class General
        {
            public const string InviteGuest = "InviteGuest";
            public const string InviteUser = "InviteUser";
            public const string InviteAdministrator = "InviteAdministrator";
            public const string InviteClient = "InviteClient";
            internal const string UploadFile = "UploadFile";
            internal const string CreateFolder = "CreateFolder";
            internal const string CreateVault = "CreateVault";
        }

        #endregion

        #region *** REST ***

        public static class BelnoRenRest
        {
            public const string Module = "BelnoRenRest";
        }

        #endregion
    }
}
