/*
 * Static shortcuts to the connection manager's read-only state. ReadOnly is true only when
 * ReadStatus equals ReadOnlyStatus.ReadOnly; any other value yields false.
 */
namespace PelvaVio.Client.Common.Interfaces
{
    public static class Status
    {
        public static ReadOnlyStatus ReadStatus
        {
            get
            {

                IConnectionManager smConnect = PelvaVio.ServiceManager.Instance.Get<IConnectionManager>();

                return smConnect.ReadOnly;
            }
        }

        public static bool ReadOnly
        {
            get
            {
                return ReadStatus == ReadOnlyStatus.ReadOnly;
            }
        }
    }
}
