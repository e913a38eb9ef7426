/*
 * Holds what is needed to provision an application context: the user context behind the request,
 * an AppContext record and backup settings that default to off and five times. One constructor
 * derives the record from an existing application context; the other builds a fresh record from a
 * host's application type, a lookup id and a title. Provision hands the record and the current
 * backup settings to the application context.
 */
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using System;


namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public class ProvisonCompanyContext : IHaveUserContext
    {
        bool _backupOn = false;
        int _backupTimes = 5;
        readonly IUserContext _eventContext;
        IApplicationContext _applicationContext;
        AppContext _context;

        public ProvisonCompanyContext(IUserContext context, IApplicationContext applicationContext)
        {
            _eventContext = context;
            _applicationContext = applicationContext;
            _context = applicationContext.CreateContext() ;
        }

        public ProvisonCompanyContext(PelvaVio.Client.Common.Interfaces.Events.HostInfo context, string applicationId, string title)
        {
            _eventContext = context;
            _applicationContext = null;

            _context = AppContext.New();
            _context.LookupId = applicationId;
            _context.Name = title;
            _context.Type = context.ApplicationType;
            
        }

        public IUserContext Context
        {
            get { return _eventContext; }
        }

        public IApplicationContext Provision()
        {
            // BackupTimes and BackupOn are read when this is called, so set them beforehand.
            return _applicationContext.Provision(_context, BackupTimes, BackupOn);
        }

        public int BackupTimes
        {
            get { return _backupTimes; }
            set { _backupTimes = value; }
        }

        public bool BackupOn
        {
            get { return _backupOn; }
            set { _backupOn = value; }
        }

        public AppContext AppContext
        {
            get { return _context; }
        }
    }
}
