using UnityEngine;

/// <summary>
/// Nickname filter over the word list s_filters.
/// </summary>
public class WordFilter : MonoBehaviour
{
    public string[] s_filters;

    /// <summary>
    /// True when input holds any of the (non-empty) filtered words; output is input with each of them replaced
    /// by replacement. The int and bool arguments are taken for the caller and not used.
    /// </summary>
    public bool filter(string input, out string output, int level, bool flag1, bool flag2, string replacement)
    {
        bool found = false;
        output = input;
        for (int i = 0; i < s_filters.Length; i++)
        {
            string word = s_filters[i].Trim();
            if (word.Length > 0 && output.Contains(word))
            {
                output = output.Replace(word, replacement);
                found = true;
            }
        }
        return found;
    }
}
