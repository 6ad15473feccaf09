/*
 * Estimates how many edits separate two strings. It walks both strings with two cursors and counts
 * runs of matching characters. On a mismatch it looks up to maxOffset characters ahead in either
 * string for a point where they match again. The result is the longer length minus all matched
 * characters.
 */
using System;

namespace PelbeNo.Common.Helpers
{
    /// <summary>
    /// Sift4 string distance, simplest form: an estimate of the edit distance that looks for the
    /// next matching character at most maxOffset characters ahead.
    /// </summary>
    public static class Sift4StringDistance
    {
        public static int SimplestDistance(string s1, string s2, int maxOffset)
        {
            // A null or empty string counts as all insertions, so the other string's length is
            // returned; the result is 0 when both are missing.
            if (string.IsNullOrEmpty(s1))
            {
                return s2?.Length ?? 0;
            }

            if (string.IsNullOrEmpty(s2))
            {
                return s1.Length;
            }

            int c1 = 0, c2 = 0, lcss = 0, localCs = 0;
            while (c1 < s1.Length && c2 < s2.Length)
            {
                if (s1[c1] == s2[c2])
                {
                    localCs++;
                }
                else
                {
                    lcss += localCs;
                    localCs = 0;
                    if (c1 != c2)
                    {
                        c1 = c2 = Math.Max(c1, c2);
                    }

                    for (var i = 0; i < maxOffset && (c1 + i < s1.Length || c2 + i < s2.Length); i++)
                    {
                        if (c1 + i < s1.Length && s1[c1 + i] == s2[c2])
                        {
                            c1 += i;
                            localCs++;
                            break;
                        }

                        if (c2 + i < s2.Length && s1[c1] == s2[c2 + i])
                        {
                            c2 += i;
                            localCs++;
                            break;
                        }
                    }
                }

                c1++;
                c2++;
            }

            // For "abc" and "xbc" the first pair finds no match in reach, then "bc" matches as one
            // run, so the result is 3 − 2 = 1.
            lcss += localCs;
            return Math.Max(s1.Length, s2.Length) - lcss;
        }
    }
}
