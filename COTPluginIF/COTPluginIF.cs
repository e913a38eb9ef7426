/*
 * Defines the contract between a host and its plugins: two COM-identified interfaces a plugin
 * implements, and a family of exceptions that each carry one fixed HRESULT failure code. On
 * ICOTPlugin, operations return an int status directly, so a plugin reports a failure by returning
 * one of the PLUGIN_ERROR constants. Each exception subclass overrides COT_HResult with one
 * constant, and the base constructor copies that value into Exception.HResult, so a thrown
 * subclass carries the code of the member that failed. Guid ids created by CreateID or CopyID are
 * the handles later passed to DeleteID, ShowSetting, Execute and the link members.
 */
using System;
using System.Runtime.InteropServices;

namespace COTPluginIF
{
    #region エラー処理用例外クラス
    /// <summary>
    /// Base of the exception family; on its own it reports S_OK, so only the subclasses carry a
    /// failure code.
    /// </summary>
    public class COTPluginException : Exception
    {
        public COTPluginException()
        {
            // COT_HResult is virtual, so this call runs the subclass override even while the base
            // is being constructed. That works here because every override returns a constant and
            // reads no subclass field; a new COT_NameException ends up with HResult 0x8FFC0100.
            this.HResult = this.COT_HResult;
        }

        /// <summary>
        /// Status a PreserveSig method returns on success, and also the code of the bare base
        /// exception.
        /// </summary>
        public const int S_OK = 0x00000000;
        /// <summary>
        /// These literals exceed int.MaxValue, hence unchecked: 0x8FFC0100 becomes -1879310080. The
        /// top bit is set in each one, which marks it as an HRESULT failure. The 0x01xx block
        /// covers failures while reading a property, in the same order as the interface properties.
        /// </summary>
        public const int PLUGIN_ERROR_NAME = unchecked((int)0x8FFC0100);   //!< Nameの取得エラー
        public const int PLUGIN_ERROR_TITLE = unchecked((int)0x8FFC0101);  //!< Titleの取得エラー
        public const int PLUGIN_ERROR_DESCRIPTION = unchecked((int)0x8FFC0102);    //!< Descriptionの取得エラー
        public const int PLUGIN_ERROR_VERSION = unchecked((int)0x8FFC0103);    //!< Versionの取得エラー
        public const int PLUGIN_ERROR_ICON = unchecked((int)0x8FFC0104);   //!< Iconの取得エラー
        public const int PLUGIN_ERROR_SHOWSETTINGBUTTON = unchecked((int)0x8FFC0105);  //!< ShowSettingButtonの取得エラー
        public const int PLUGIN_ERROR_SHOWCOMMONSETTINGBUTTON = unchecked((int)0x8FFC0106);    //!< ShowCommonSettingButtonの取得エラー
        public const int PLUGIN_ERROR_ISEXECUTABLE = unchecked((int)0x8FFC0107);               //!< IsExecutableの取得エラー
        /// <summary>
        /// The 0x02xx block covers the operations, in the same order as the interface methods from
        /// Connect to Execute. GuidNotFound has no matching method of its own and signals an id the
        /// plugin does not hold.
        /// </summary>
        public const int PLUGIN_ERROR_GUIDNOTFOUND = unchecked((int)0x8FFC0200);    //!< 指定したIDがプラグイン内にない
        public const int PLUGIN_ERROR_CONNECT = unchecked((int)0x8FFC0201);    //!< Connect時のエラー
        public const int PLUGIN_ERROR_DISCONNECT = unchecked((int)0x8FFC0202); //!< Disconnect時のエラー
        public const int PLUGIN_ERROR_SETLANGUAGEID = unchecked((int)0x8FFC0203);  //!< SetLanguageID時のエラー
        public const int PLUGIN_ERROR_CREATEID = unchecked((int)0x8FFC0204);   //!< CreateID時のエラー
        public const int PLUGIN_ERROR_DELETEID = unchecked((int)0x8FFC0205);   //!< DeleteID時のエラー
        public const int PLUGIN_ERROR_COPYID = unchecked((int)0x8FFC0206);     //!< CopyID時のエラー
        public const int PLUGIN_ERROR_SHOWSETTING = unchecked((int)0x8FFC0207);    //!< ShowSetting時のエラー
        public const int PLUGIN_ERROR_SHOWCOMMONSETTING = unchecked((int)0x8FFC0208);  //!< ShowCommonSetting時のエラー
        public const int PLUGIN_ERROR_ISSUPPORTEDFILETYPE = unchecked((int)0x8FFC0209);    //!< IsSupportedFileType時のエラー
        public const int PLUGIN_ERROR_EXECUTE = unchecked((int)0x8FFC020a);    //!< Execute時のエラー

        /// <summary>エラーコード</summary>
        public virtual int COT_HResult
        {
            // Each subclass overrides this; the base value S_OK means no specific failure.
            get { return S_OK; }
        }

        /// <summary>エラーコードを取得する</summary>
        public int Result { get { return this.COT_HResult; } }
    }

    /// <summary>プラグイン名前取得エラー</summary>
    public class COT_NameException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_NAME; } }
    }

    /// <summary>プラグインタイトル取得エラー</summary>
    public class COT_TitleException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_TITLE; } }
    }

    /// <summary>プラグイン説明取得エラー</summary>
    public class COT_DescriptionException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_DESCRIPTION; } }
    }

    /// <summary>プラグインバージョン取得エラー</summary>
    public class COT_VersionException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_VERSION; } }
    }

    /// <summary>プラグインアイコン取得エラー</summary>
    public class COT_IconException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_ICON; } }
    }

    /// <summary>プラグイン設定ボタン表示フラグ取得エラー</summary>
    public class COT_ShowSettingButtonException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_SHOWSETTINGBUTTON; } }
    }

    /// <summary>プラグイン共通設定ボタン表示フラグ取得エラー</summary>
    public class COT_ShowCmnSettingButtonException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_SHOWCOMMONSETTINGBUTTON; } }
    }

    /// <summary>実行可能フラグの取得時のエラー</summary>
    public class COT_IsExecutableException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_ISEXECUTABLE; } }
    }

    /// <summary>指定したIDがプラグイン内にない</summary>
    public class COT_GuidNotFoundException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_GUIDNOTFOUND; } }
    }

    /// <summary>Connect時のエラー</summary>
    public class COT_ConnectException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_CONNECT; } }
    }

    /// <summary>Disconnect時のエラー</summary>
    public class COT_DisconnectException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_DISCONNECT; } }
    }

    /// <summary>SetLanguageID時のエラー</summary>
    public class COT_SetLanguageIDException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_SETLANGUAGEID; } }
    }

    /// <summary>CreateID時のエラー</summary>
    public class COT_CreateGUIDException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_CREATEID; } }
    }

    /// <summary>DeleteID時のエラー</summary>
    public class COT_DeleteGUIDException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_DELETEID; } }
    }


    /// <summary>CopyID時のエラー</summary>
    public class COT_CopyGUIDException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_COPYID; } }
    }

    /// <summary>ShowSetting時のエラー</summary>
    public class COT_ShowSettingException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_SHOWSETTING; } }
    }

    /// <summary>ShowCommonSetting時のエラー</summary>
    public class COT_ShowCommonSettingException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_SHOWCOMMONSETTING; } }
    }

    /// <summary>IsSupportedFileType時のエラー</summary>
    public class COT_FileTypeException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_ISSUPPORTEDFILETYPE; } }
    }

    /// <summary>Execute時のエラー</summary>
    public class COT_ExecuteException : COTPluginException
    {
        /// <summary>エラーコード</summary>
        public override int COT_HResult { get { return PLUGIN_ERROR_EXECUTE; } }
    }
    #endregion

    /// <summary>
    /// IID under which the interface is exposed to COM; a host and a plugin must agree on it, and a
    /// changed Guid makes it a different interface.
    /// </summary>
    [Guid("43E0D9AE-7479-49D3-AFC9-C2466ABA8F1F")]
    public interface ICOTPlugin
    {
        /// <summary>
        /// Property getters map to the 0x01xx codes. A getter exposed to COM that throws reports
        /// its exception's HResult, such as PLUGIN_ERROR_NAME from COT_NameException.
        /// </summary>
        string Name { get; }

        string Title { get; }

        string Description { get; }

        string Version { get; }

        string Icon { get; }

        bool ShowSettingButton { get; }

        bool ShowCommonSettingButton { get; }

        bool IsExecutable { get; }

        /// <summary>
        /// PreserveSig keeps the int as the COM return value itself, so the plugin returns S_OK or
        /// a PLUGIN_ERROR code instead of throwing.
        /// </summary>
        [PreserveSig]
        int Connect();

        [PreserveSig]
        int Disconnect();

        [PreserveSig]
        int SetLanguageID(UInt16 LanguageID);

        /// <summary>
        /// The ref parameter lets the plugin write the new id back to the caller; a failure maps to
        /// PLUGIN_ERROR_CREATEID.
        /// </summary>
        [PreserveSig]
        int CreateID(ref Guid newid);

        [PreserveSig]
        int DeleteID(Guid id);

        /// <summary>
        /// srcid is only read, while dstid receives the id of the copy through ref; a failure maps
        /// to PLUGIN_ERROR_COPYID.
        /// </summary>
        [PreserveSig]
        int CopyID(Guid srcid, ref Guid dstid);

        /// <summary>
        /// hWindow is a native window handle passed as IntPtr, so it crosses the interop boundary
        /// as a plain pointer value.
        /// </summary>
        [PreserveSig]
        int ShowSetting(Guid id, IntPtr hWindow);

        [PreserveSig]
        int ShowCommonSetting(IntPtr hWindow);

        /// <summary>
        /// The support answer comes back through bEnable while the int carries only the call
        /// status, so the answer and an error are reported separately.
        /// </summary>
        [PreserveSig]
        int IsSupportedFileType(string Extention, ref bool bEnable);

        /// <summary>
        /// Takes the settings id, the files as one string and a delete flag; a failure maps to
        /// PLUGIN_ERROR_EXECUTE.
        /// </summary>
        [PreserveSig]
        int Execute(Guid id, string filelist, bool bfiledelete, IntPtr hWindow);
    }

    /// <summary>
    /// A separate IID, and the interface does not inherit ICOTPlugin, so it is a distinct COM
    /// interface. It repeats every ICOTPlugin member and adds three flags plus summary, import,
    /// export and link members.
    /// </summary>
    [Guid("C877339A-EC1F-4C1B-931B-065E2CD1B08A")]
    public interface ICOTPlugin2
    {
        string Name { get; }

        string Title { get; }

        string Description { get; }

        string Version { get; }

        string Icon { get; }

        bool ShowSettingButton { get; }

        bool ShowCommonSettingButton { get; }

        bool IsExecutable { get; }

        /// <summary>
        /// Flags added alongside the ones repeated from ICOTPlugin.
        /// </summary>
        bool ShowSettingsSummary { get; }

        bool ShowFileNameSetting { get; }

        bool ShowFileTypeSetting { get; }

        /// <summary>
        /// Unlike ICOTPlugin, these methods lack PreserveSig, so under COM interop the int becomes
        /// an out return value and a failure travels as the HRESULT of a thrown exception, such as
        /// the subclasses above.
        /// </summary>
        int Connect();

        int Disconnect();

        int SetLanguageID(UInt16 LanguageID);

        int CreateID(ref Guid newid);

        int DeleteID(Guid id);

        int CopyID(Guid srcid, ref Guid dstid);

        int ShowSetting(Guid id, IntPtr hWindow);

        int ShowCommonSetting(IntPtr hWindow);

        int IsSupportedFileType(string Extention, ref bool bEnable);

        int Execute(Guid id, string filelist, bool bfiledelete, IntPtr hWindow);

        /// <summary>
        /// The summary text comes back through ref Text, with the int as the call result.
        /// </summary>
        int SettingsSummary(Guid id, ref string Text);

        /// <summary>
        /// Import and Export both take a folder path rather than a file.
        /// </summary>
        int Import(string FolderPaht);

        int Export(string FolderPaht);

        /// <summary>
        /// The link members take the same id as ShowSetting; the visibility answer comes back
        /// through ref bShow and the label through ref Text in LinkLabel.
        /// </summary>
        int ShowLinkButton(Guid id, ref bool bShow);

        int LinkLabel(Guid id, ref string Text);

        /// <summary>
        /// Called with the id whose link button was clicked.
        /// </summary>
        int ClickedLinkButton(Guid id);
    }
}
