using System;
using System.Collections.Generic;

/// <summary>
/// Fills a shared static list with orderings of positions 1..n. Every call appends to the list and
/// never replaces it.
/// </summary>
public class Permutations
{
    #region Private Variables

    private static List<List<int>> _currentList;
    #endregion

    #region Constructors

    /// <summary>
    /// Static constructor initializes static variables.
    /// </summary>
    static Permutations()
    {
        // The capacity matches 6! = 720, the number of orderings of six groups.
        _currentList = new List<List<int>>(720);
    }

    #endregion 

    #region Public Properties

    /// <summary>
    /// Gets the current list of permutations
    /// </summary>
    public static List<List<int>> CurrentList
    {
        get
        {
            return _currentList;
        }
    }

    #endregion 

    #region Public Methods

    /// <summary>
    /// Global method to calculate the number of permutation for N.
    /// </summary>
    /// <param name="k">Index position in the array (usually starts with 1).</param>
    /// <param name="n">Maximmum sequence to permut (eg. 0-3 for 4!)</param>
    /// <param name="nums">Array of numbers to sequence.</param>
    public static void Permut(int k, int n, int[] nums)
    {
        // Rotates nums[i] into position k, recurses, then rotates it back, so the array is
        // restored after each branch. For input sorted 1..n this yields lexicographic order. Only
        // indices 1..n are used, so nums needs more than n elements.
        int i, j, val;

        if (k <= n)
        {
            for (i = k; i <= n; i++)
            {
                val = nums[i];
                for (j = i; j > k; j--)
                    nums[j] = nums[j - 1];

                nums[k] = val;


                Permut(k + 1, n, nums);
                for (j = k; j < i; j++)
                    nums[j] = nums[j + 1];

                nums[i] = val;
            }
        }
        else
        {
            // The copy is needed because nums keeps being rearranged in place.
            List<int> permutation = new List<int>();
            for (i = 1; i <= n; i++)
            { permutation.Add(nums[i]);}

            _currentList.Add(permutation);
        }
    }

    /// <summary>
    /// Global method to calculate the number of permutation for N.
    /// </summary>
    /// <param name="k">Index position in the array (usually starts with 1).</param>
    /// <param name="n">Maximmum sequence to permut (eg. 0-3 for 4!)</param>
    /// <param name="nums">Array of numbers to sequence.</param>
    /// <param name="limit">No of permutations to cache.</param>
    public static void Permut(int k, int n, int[] nums, int limit)
    {
        int i, j, val;

        if (k <= n)
        {
            for (i = k; i <= n; i++)
            {
                val = nums[i];
                for (j = i; j > k; j--)
                    nums[j] = nums[j - 1];

                nums[k] = val;


                Permut(k + 1, n, nums, limit);

                // Once Count reaches limit, every level returns right after a leaf without
                // restoring nums. A call made when the list already holds limit or more entries
                // therefore adds only one entry.
                if (_currentList.Count >= limit)
                    return;
                
                for (j = k; j < i; j++)
                    nums[j] = nums[j + 1];

                nums[i] = val;
            }
        }
        else
        {
            List<int> permutation = new List<int>();
            for (i = 1; i <= n; i++)
            { permutation.Add(nums[i]); }

            _currentList.Add(permutation);
        }
    }

    #endregion 
}
