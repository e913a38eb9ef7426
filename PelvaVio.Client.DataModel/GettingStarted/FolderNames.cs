/*
 * Holds folder display names as string constants for callers to share. Because they are const,
 * other assemblies compile the values in, so changing one requires rebuilding those callers.
 */
using System;
using System.Reflection.Emit;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Protos;

namespace PelvaVio.Client.DataModel.GettingStarted
{
    public class FolderNames
    {
        public const string PermanentFile = "Permanent File";
        public const string ClientTaxReturns = "Client Tax Returns";
        public const string ClientSourceDocs = "Client Source Documents";
        public const string ClientOrganizer = "Client Organizer";
        public const string GovernmentCopy = "Government Copy";
        public const string ClientCopy = "Client Copy";
        public const string CompleteReturn = "Complete Return";
        /// <summary>
        /// The two loose-document names differ only in the (A) or (B) suffix, so each one stays a
        /// distinct folder name.
        /// </summary>
        public const string LooseDocA = "Loose Document (A)";
        public const string LooseDocB = "Loose Document (B)";
        public const string Coorespondance = "Correspondence";
        public const string BelnoRenTaxEngagment = "TYYY";
        public const string Organizer = "Organizer";
        public const string SourceDocuments = "Source Documents";
        public const string TaxPlanReports = "Tax Plan Reports";
        public const string TaxReturns = "Tax Returns";
    }
}
