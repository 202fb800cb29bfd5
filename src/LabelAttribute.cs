/*
 * Unity PropertyAttribute that keeps the params array it was built with in the readonly Label
 * field.
 */
using UnityEngine;

public class LabelAttribute : PropertyAttribute {
    public readonly object[] Label;

    public LabelAttribute (params object[] Label) {
        this.Label = Label;
    }
}
