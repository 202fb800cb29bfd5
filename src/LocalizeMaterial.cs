/*
 * Sets each listed material's main texture to its Japanese or English version at Awake, using the
 * saved language setting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalizeMaterial : MonoBehaviour
{
    [SerializeField]
    public List<MatandTex> Inf = new List<MatandTex>();

    void Awake()
    {
        int num = SaveLoad.data.playerData.language;

        for (int i = 0;i < Inf.Count;i++)
        {
            // Language 0 picks Tx_jp and any other value picks Tx_en. The Material itself changes,
            // so all renderers sharing it follow.
            Inf[i].Ma.mainTexture = num == 0 ? Inf[i].Tx_jp : Inf[i].Tx_en;
        }
    }
}

[Serializable]
public class MatandTex
{
    [SerializeField,Label("ローカライズしたいマテリアル")]
    public Material Ma;

    [SerializeField, Label("日本語のテクスチャー"),]
    public Texture Tx_jp;

    [SerializeField, Label("英語のテクスチャー")]
    public Texture Tx_en;
}
