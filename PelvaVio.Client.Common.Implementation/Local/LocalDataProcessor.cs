using BelnoRen.Proto;
using PelvaVio.Client.Common.Interfaces.Local;
using System.Collections.Generic;

namespace PelvaVio.Client.Common.Implementation.Local
{
    [ServiceImplementation(ServiceLocation.Private, ServiceConfiguration.Both, typeof(ILocalDataProcessor))]
    internal class LocalDataProcessor : ILocalDataProcessor
    {
        #region Public Methods
        public BelnoRen.Proto.Client ProcessClient(BelnoRen.Proto.Client client, string accountName)
        {
            //Process aliases on client for identities
            var persons = new List<Person>();
            foreach (Person person in client.PersonsList)
            {
                //Process Properties
                var nProperties = ProcessProperties(person.PropertiesList, accountName);
                var builder = person.ToBuilder();
                builder.PropertiesList.Clear();
                builder.PropertiesList.Add(nProperties);
                persons.Add(builder.Build());
            }

            var nAliases = ProcessAliases(client.AliasesList, accountName);
            var cBuilder = client.ToBuilder();
            cBuilder.PersonsList.Clear();
            cBuilder.PersonsList.Add(persons);
            cBuilder.AliasesList.Clear();
            cBuilder.AliasesList.Add(nAliases);
            return cBuilder.Build();
        }

        /// <summary>
        /// Process document properties to to be encrypted, or decrypted, before being displayed.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public DocumentProperties ProcessDocumentProperties(DocumentProperties properties, string accountName)
        {
            DocumentProperties.Builder builder = properties.ToBuilder();
            var nAssociations = ProcessAssociations(builder.AssociationPathList, accountName);
            builder.ClearAssociationPath();
            builder.AddRangeAssociationPath(nAssociations);
            return builder.Build();
        }

        /// <summary>
        /// Process associations to to be encrypted, or decrypted, before being displayed.
        /// </summary>
        /// <param name="associations"></param>
        /// <returns></returns>
        public IEnumerable<Association> ProcessAssociations(IEnumerable<Association> associations, string accountName)
        {
            var processed = new List<Association>();
            foreach (Association association in associations)
            {
                var builder = association.ToBuilder();

                var aliases = ProcessAliases(association.AliasesList, accountName);

                builder.ClearAliases();

                foreach (var alias in aliases)
                    builder.AddAliases(alias);

                //Add back change to association
                processed.Add(builder.Build());
            }

            return processed;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Process properties to change necessary properties, so that they are encrypted, when displaying them.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public IEnumerable<Property> ProcessProperties(IEnumerable<Property> properties, string accountName)
        {
            var localDb = ServiceManager.Instance.Get<ILocalDatabase>();
            localDb.EstablishConnection(accountName);

            var processed = new List<Property>();
            //Look for tax id properties
            foreach (Property property in properties)
            {
                //Handle social security number 
                if (property.Domain == "secure.accounting.belnoren.com" &&
                    property.Key == "tax_id")
                {
                    var hash = localDb.GetHash(property.Value);
                    var builder = property.ToBuilder();
                    builder.Value = hash;
                    processed.Add(builder.Build());
                }
                else
                    processed.Add(property);
            }
            return processed;
        }

        /// <summary>
        /// Process identities to be dispalyed, and encrypted, where needed.
        /// </summary>
        /// <param name="aliases"></param>
        /// <returns></returns>
        public IEnumerable<Identity> ProcessAliases(IEnumerable<Identity> aliases, string accountName)
        {
            var localDb = ServiceManager.Instance.Get<ILocalDatabase>();
            localDb.EstablishConnection(accountName);

            var processed = new List<Identity>();
            //Look for tax id properties
            foreach (Identity alias in aliases)
            {
                //Handle social security number 
                if (alias.Domain == "secure.accounting.belnoren.com" &&
                    alias.Type == "tax_id_client_id")
                {
                    var vals = alias.Value.Split(';');
                    var hash = localDb.GetHash(vals[0]);
                    var builder = alias.ToBuilder();
                    builder.Value = hash + ';' + vals[1];
                    processed.Add(builder.Build());
                }
                else
                    processed.Add(alias);
            }
            return processed;
        }
        #endregion Private Methods
    }
}
