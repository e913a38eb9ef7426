namespace PelvaVio.Core.Threading.Interfaces
{
    /// <summary>
    ///   Represents a detail describing the status of a request.
    /// </summary>
    public class StatusDetail
    {
        #region Fields

        /// <summary>
        /// Set only in the constructor, so the message never changes after creation.
        /// </summary>
        private string _message;

        #endregion

        #region Constructors

        #region StatusDetail(string)

        /// <summary>
        ///   Initializes a new instance of the StatusDetail class.
        /// </summary>
        public StatusDetail(string message)
        {
            // A null or empty message is stored as given; Message returns it unchanged.
            _message = message;
        }

        #endregion

        #endregion

        #region Properties

        #region Message

        /// <summary>
        ///   Gets the message associated with this status detail.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
        }

        #endregion

        #endregion
    }
}
