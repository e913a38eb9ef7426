using System;


using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// Describes an association with an accounting transaction.
    /// </summary>
    [System.Serializable]
    public class TransactionAssociation : IClone<TransactionAssociation>
    {
        #region Fields

        /// <summary>
        /// All fields start as null. Nothing is validated on construction.
        /// </summary>
        private string _id;
        private string _type;
        private string _name;
        private string _desc;
        private string _parent;
        private volatile MetaData _metaData;
        /// <summary>
        /// Each instance has its own lock object, which guards only the lazy build of the metadata.
        /// </summary>
        private object _lock = new object();

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TransactionAssociation()
        {

        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="rhs">The <see cref="TransactionAssociation"></see> from which to copy from.</param>
        public TransactionAssociation(TransactionAssociation rhs)
        {
            Copy(rhs);
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Copies the specified RHS.
        /// </summary>
        /// <param name="rhs">The RHS.</param>
        public void Copy(TransactionAssociation rhs)
        {
            // Only references are copied, so the copy and the source share one MetaData object
            // once it has been built.
            this._id = rhs._id;
            this._type = rhs._type;
            // If rhs has not built its metadata yet, the copy builds its own on first access from
            // the copied id and type.
            this._metaData = rhs._metaData;
            this._name = rhs._name;
            this._desc = rhs._desc;
            this._parent = rhs._parent;
        }
        #endregion

        #region  Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionAssociation"/> class.
        /// </summary>
        /// <param name="transactionId">The transaction id.</param>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <param name="parent">The parent.</param>
        public TransactionAssociation(string transactionId, string transactionType, string parent)
        {
            // Name and description stay null with this constructor.
            this._id = transactionId;
            this._type = transactionType;
            this._parent = parent;
        }

        /// <summary>
        /// Initializes a new instance of the &lt;see cref="TransactionAssociation"&gt;transaction association&lt;/see&gt; class.
        /// </summary>
        /// <param name="transactionId">The transaction id.</param>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The name/pair key to store the metaData.</param>
        /// <param name="description">The meta data of of arg name</param>
        public TransactionAssociation(string transactionId, string transactionType, string parent, string name,
                                      string description) : this(transactionId, transactionType, parent)
        {
            this._name = name;
            this._desc = description;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public string Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Gets the meta data.
        /// </summary>
        /// <value>The meta data.</value>
        public MetaData MetaData
        {
            get
            {
                // The metadata is built once, from the id and type current at first access. Later
                // changes to Id or Type do not reach it.
                if (_metaData == null)
                {
                    lock (_lock)
                    {
                        if (_metaData != null)
                        {
                            return _metaData;
                        }
                        MetaData metaData = new MetaData();

                        System.Collections.Generic.List<MetaDataEntry> values = new System.Collections.Generic.List<MetaDataEntry>();

                        MetaDataEntry type = new MetaDataEntry();
                        // These keys are the ones MetaData.ObjectType and MetaData.ApplicationId
                        // read.
                        type.Name = "Quickbooks.TransactionType";
                        // A null type is stored as a one-element array holding null.
                        type.Values = new string[] { _type };
                        values.Add(type);

                        MetaDataEntry tid = new MetaDataEntry();
                        tid.Name = "Quickbooks.TransactionId";
                        tid.Values = new string[] { _id };
                        values.Add(tid);

                        // Name, description and parent are not placed in the metadata.
                        metaData.Items = values.ToArray();
                        _metaData = metaData;
                    }
                }
                return _metaData;
            }
        }

        #endregion

        #region Override Functions

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The output shows the id, then the type, then name, description and parent. Null
            // fields print as empty.
            return string.Format("{0} = {1}, name {2}, description = {3}, parent = {4}",
                                 new object[] { this._id, this._type, this._name, this._desc, this._parent });
        }

        #endregion

        #region IClone<TransactionAssociation> Member

        /// <summary>
        /// Returns a new <see cref="PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.TransactionAssociation"/> object that is a copy of this instance.
        /// </summary>
        /// <returns>
        /// A new <see cref="PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.TransactionAssociation"/> object that is a copy of this instance.
        /// </returns>
        public TransactionAssociation Clone()
        {
            // This is the shallow copy made by Copy, so any metadata already built is shared with
            // the clone.
            return new TransactionAssociation(this);
        }

        #endregion
    }

}
