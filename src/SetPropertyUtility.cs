/*
 * Helpers that assign a new value through a ref parameter only when it differs from the current
 * one. They return true when an assignment happened, so callers can skip follow-up work when
 * nothing changed.
 */
using UnityEngine;

/// <summary>
/// 値の設定ユーティリティクラス
/// </summary>
public static class SetPropertyUtility {

    // カラーはfloatであるため参照で比較できないので値で比較
    public static bool SetColor(ref Color currentValue, Color newValue) {

        // All four channels are compared exactly, so any difference in a single channel counts as
        // a change.
        if (currentValue.r == newValue.r && currentValue.g == newValue.g &&
            currentValue.b == newValue.b && currentValue.a == newValue.a) {
            return false;
        }

        currentValue = newValue;
        return true;
    }

    // ジェネリックを使用した構造体の比較
    public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct {

        if (currentValue.Equals(newValue)) {
            return false;
        }

        currentValue = newValue;
        return true;
    }

    // ジェネリックを使用したクラスの比較
    public static bool SetClass<T>(ref T currentValue, T newValue) where T : class {

        // Both null counts as no change. A null current value with a non-null new value is
        // assigned without calling Equals.
        if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) {
            return false;
        }

        currentValue = newValue;
        return true;
    }
}
