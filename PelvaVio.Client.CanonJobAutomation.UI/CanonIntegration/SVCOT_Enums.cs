namespace PelvaVio.Client.CanonJobAutomation.UI.CanonIntegration
{
    // The job settings SVCOT_JobData gives a new BelnoRen job, written as numbers into the job's
    // "driv_*", "SC_AddDayRule", "mypicture" and "filetype" data. Only the values the jobs use are here;
    // CaptureOnTouch's own codes for them are not known, so each is the first of its kind.

    public enum SVCOT_Color_Mode
    {
        Color
    }

    public enum SVCOT_Page_Size
    {
        Auto
    }

    public enum SVCOT_DPI_Settings
    {
        D200
    }

    public enum SVCOT_Scanning_Side
    {
        SkipPage
    }

    public enum SVCOT_AddDay_Rule
    {
        MMDDYY
    }

    public enum SVCOT_Save_Folder_Location
    {
        Pictures
    }

    public enum SVCOT_FileType
    {
        PDF
    }
}
