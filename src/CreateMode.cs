/*
 * Declares serializable create modes numbered 1 to 3, so a default zero value matches none.
 */
using UnityEngine;
using System;

[Serializable]
public enum CreateMode
{
    Section = 1,
    Endless = 2,
    Title = 3

}
