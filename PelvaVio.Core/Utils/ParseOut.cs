/*
 * Splits a string of adjacent parenthesised groups into their contents, e.g. "(a)(b c)" gives
 * ["a", "b c"]; null or blank input gives an empty array.
 */
using System.Collections.Generic;

namespace PelvaVio.Core.Utils {
  public class ParseOut {
    public static string[] Extract(string input)
    {
      List<string> l = new List<string>();
      input = input == null?string.Empty:input.Trim();
      if (string.IsNullOrEmpty(input)) {
        return l.ToArray();
      }
      if (input[0] != '(' || input[input.Length - 1] != ')') {
        throw new System.ArgumentException();
      }
      int last = -1;
      for (int i = 0; i < input.Length; i+=1) {
        char c = input[i];
        if (c == '(') {
          // Nested parentheses, and any character outside a group, including spaces between
          // groups, fail these checks.
          ParameterChecker.IsTrue(last == -1);
          last = i;
          continue;
        }
        if (c == ')') {
          ParameterChecker.IsTrue(last != -1);
          l.Add(input.Substring(last + 1,i - last - 1));
          last = -1;
          continue;
        }
        ParameterChecker.IsTrue(last != -1);
      }
      return l.ToArray();
    }
  }
}
