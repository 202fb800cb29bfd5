/*
 * ScriptableObject holding ten Graphic prefabs, one per digit. GetUINumber returns a new instance
 * of the prefab at the given index. OnValidate keeps the serialized array at exactly ten slots
 * when edited in the Inspector: Array.Resize keeps the leading entries and drops or adds slots at
 * the end.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI番号用Graphicデータ
/// 必要に応じて変数追加可
/// </summary>
public class NumberGlaphicsData : ScriptableObject {

    // 配列の要素数
    private const int ArraySize = 10;

    [SerializeField]
    private Graphic[] m_Numbers = new Graphic[ArraySize];

    private Graphic[] numbers {
        get { return m_Numbers; }
    }

    /// <summary>
    /// UINumberA番号の取得
    /// </summary>
    /// <param name="_index">指定の番号</param>
    /// <returns></returns>
    public Graphic GetUINumber(int _index) {

        // Indexes rejected by the range check against 0 and ArraySize - 1 throw instead of reading
        // the array.
        if (!MathfExtension.BetweenInt(_index, 0, ArraySize - 1, true)) {
            throw new System.Exception(" Argument is invalid. this method is allowed only 0~9 ");
        }

        // Each call makes a new copy of the prefab, so the caller owns it and must parent or
        // destroy it.
        return Instantiate(m_Numbers[_index]) as Graphic;
    }

    /// <summary>
    /// インスペクタで配列要素数のUIの指定
    /// </summary>
    private void OnValidate() {
        // 配列要素数が一致していた場合は何もしない
        if (numbers.Length == ArraySize) {
            return;
        }
        // サイズを要素数分確保
        System.Array.Resize(ref m_Numbers, ArraySize);
    }
}
