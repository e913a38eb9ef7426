/*
 * Orders version arrays by number, part by part from the first; the first part that differs
 * decides.
 */
using System.Collections.Generic;

namespace PelvaVio.Client.Updater
{
    public class VersionComparer : IComparer<int[]>
    {
        public int Compare(int[] x, int[] y)
        {
            // The loop runs over x's length and indexes y the same way, so y must be at least as
            // long.
            for(int i = 0; i < x.Length; i ++)
            {
                if (x[i] != y[i])    
                    return x[i] - y[i];
            }

            return 0;
        }
    }
}
