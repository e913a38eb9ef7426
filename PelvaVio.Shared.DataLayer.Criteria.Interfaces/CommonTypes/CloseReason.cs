/*
 * Defines six cancellation reasons as flag values, each given the mask for its position in List.
 * It also defines a CloseReasons set type that combines them into one unsigned mask. CloseReasons
 * converts to and from uint, parses a prefixed hexadecimal string, and resolves bit positions back
 * to reasons through List.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
  [Serializable]
  public class CloseReason : FlagValue<CloseReason>
  {
    private CloseReason(uint value, string symbol) : base(value, symbol) { }

    public static CloseReason BudgetConcerns { get { return List[0]; } }
    public static CloseReason ProblemUsing { get { return List[1]; } }
    public static CloseReason ProductMissing { get { return List[2]; } }
    public static CloseReason PoorCustomer { get { return List[3]; } }
    public static CloseReason MyScanner { get { return List[4]; } }
    public static CloseReason OtherReasons { get { return List[5]; } }
    /// <summary>
    /// Hides the base List; position i must match the GetMask(i) argument and the index used by the
    /// property above, since GetFlagFromPosition reads this array by bit position.
    /// </summary>
    public static new CloseReason[] List = new CloseReason[]
    {
      new CloseReason(FlagSet.GetMask(0), @"Budget concerns"), // BudgetConcerns
      new CloseReason(FlagSet.GetMask(1), @"Problems using or installing product"), // ProblemUsing
      new CloseReason(FlagSet.GetMask(2), @"Product is missing features I need"), // ProductMissing
      new CloseReason(FlagSet.GetMask(3), @"Poor customer service"), // PoorCustomer
      new CloseReason(FlagSet.GetMask(4), @"My scanner is too slow"), // MyScanner
      new CloseReason(FlagSet.GetMask(5), @"I am cancelling for other reasons"), // OtherReasons
    };
  }

  public class CloseReasons : FlagSet<CloseReason>, IClone<CloseReasons>
  {
    /// <summary>
    /// Sizes the set to the number of reasons, six.
    /// </summary>
    public CloseReasons() : base(CloseReason.List.Length) { }

    public CloseReasons(CloseReasons rhs) : base(rhs) { }

    public CloseReasons(params CloseReason[] values) : this() { Add(values); }
    public CloseReasons(IEnumerable<CloseReason> values) : this() { Add(values); }

    public CloseReasons(uint value) : base(CloseReason.List.Length, value) { }

    protected override CloseReason GetFlagFromPosition(int i)
    {
      return CloseReason.List[i];
    }

    public static CloseReasons FromString(string text)
    {
      // Skips the first two characters, such as a "0x" prefix, because HexNumber parsing does not
      // accept one; "0x21" yields 33, and text shorter than two characters throws.
      var value = uint.Parse(text.Substring(2), System.Globalization.NumberStyles.HexNumber);
      return new CloseReasons(value);
    }

    public static explicit operator uint(CloseReasons reasons)
    {
      // A null set converts to 0 instead of throwing.
      return ((object)reasons == null) ? 0 : reasons.Mask;
    }

    public static explicit operator CloseReasons(uint reasons)
    {
      return new CloseReasons(reasons);
    }

    /// <summary>
    /// Builds the copy through the CloseReasons(CloseReasons) constructor.
    /// </summary>
    public CloseReasons Clone()
    {
      return new CloseReasons(this);
    }
  }
}
