/*
 * Plain holder for a text string and a tag, both empty by default.
 */
using UnityEngine;


public class OneLabel
{
    public string Text = string.Empty;
    public string Tag = string.Empty;
}
