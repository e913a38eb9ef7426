/*
 * Declares embedded COM interop types for the Lacerte application: the client collection with
 * Select and Export, the application and OBIR interfaces, and the enums passed through them.
 * Methods and properties are bound by DispId, so their declaration order does not matter.
 */
namespace WTax
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("575234B0-0841-47DE-BA5E-39E8A3150D0C")]
    public interface IClients
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Export([In] TClientDataType ClientDataType, [In, MarshalAs(UnmanagedType.BStr)] string ClientNum, [In] TTaxType Tax);
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Select([In] TClientDataType ClientDataType, [In] bool AllowMultiSelect);
    }

    [ComImport, TypeIdentifier, Guid("8118AFFC-EE69-4347-B5AD-0F5DFE2791F5")]
    public interface IOBIRTaxApp : ITaxApplication
    {
        string FirmNumber { [DispId(14)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string FirmName { [DispId(0x10)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// The coclass interfaces objects created by CLSID are cast to.
    /// </summary>
    public interface TaxApplication : ITaxApplication
    {
    }

    /// <summary>
    /// Cast target for the object that GetOBIRTaxApp creates by CLSID; it adds no members.
    /// </summary>
    public interface OBIRTaxApp : IOBIRTaxApp
    {
    }

    [ComImport, TypeIdentifier, Guid("C239E57B-AC9C-4F64-BFAF-2A0100F325A9")]
    public interface ITaxApplication
    {
        IClients Clients { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// DataType_Client is an alias with the same value as cdtLacerteSDK (0x66, that is 102), the
    /// type used for both Select and Export.
    /// </summary>
    [Guid("C7068DDF-F8E3-40F6-B4BC-550B9D69EFB1"), TypeIdentifier("1D035EB3-A8A7-444F-8E3E-780C28109A84", "WTax.TClientDataType")]
    public enum TClientDataType
    {
        cdtK1Data,
        cdtKiddieTaxParent,
        cdtKiddieTaxChild,
        cdtTaxPlanner,
        cdtDMS = 100,
        cdtDMSExtended = 0x65,
        cdtLacerteSDK = 0x66,
        DataType_Client = cdtLacerteSDK
    }

    /// <summary>
    /// Values 5 through 8 are assigned explicitly and out of declaration order; PClient's TaxType
    /// is converted to this enum by its integer value.
    /// </summary>
    [Guid("61122FE1-EC6B-4AEB-A5BA-48D4BD3F065D"), TypeIdentifier("1D035EB3-A8A7-444F-8E3E-780C28109A84", "WTax.TTaxType")]
    public enum TTaxType
    {
        ttIndividual,
        ttPartnership,
        ttCorporate,
        ttSCorporate,
        ttFiduciary,
        ttGift = 7,
        ttEstate = 6,
        ttExempt = 5,
        ttBenefit = 8
    }
}
