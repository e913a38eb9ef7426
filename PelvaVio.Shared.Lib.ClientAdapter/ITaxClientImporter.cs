/*
 * Importer extension that gives the tax year and looks up a firm by string id.
 */
using BelnoRen;
using BelnoRen.Proto;

namespace PelvaVio.Shared.Lib.ClientAdapter
{
    public interface ITaxClientImporter
    {
        int TaxYear { get; }

        Firm GetFirm(string id);
    }
}
