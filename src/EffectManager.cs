/*
 * Spawns hit effects at a world position. SelectEffect maps the struck object's kind to one of the
 * serialized cut-effect prefabs, and EffectIns instantiates that prefab. EffectIns also spawns a
 * sword-dependent after-effect, which Awake chooses once from the saved selected sword. Kinds that
 * have no case, including none, spawn no cut effect, but the after-effect still appears whenever
 * one was chosen.
 */
using UnityEngine;

public class EffectManager : SingletonMonoBehaviour<EffectManager>
{
    /// <summary>
    /// オブジェクト名
    /// </summary>
    public enum ObjName
    {
        Makiwara,//巻き藁
        FoldingScreen,//衝立
        FoldingFan,//団扇
        MaskofFox,//狐の仮面
        Spider,// 蜘蛛
        Temari,//手毬
        Bamboo,//竹
        Bambooshot,// 筍
        WaterMeron,//スイカ
        Radish,//大根
        Bomb,//爆弾
        Log,// 丸太
        Arrow,// 矢
        Dart,//ダーツ
        WillOTheWisp,//人魂
        Lantern,//灯篭
        NoticeBoard,//看板
        Bale,//俵
        Scroll,//巻物
        Lantans,//ランタン
        Stone,//お手玉
        BattleFlag, //旗
        FoldingScreen2 ,//衝立
        Armor, //屏風
        Kimono,//着物
        Scarecrow,//案山子
        Fish, //鯉
        tatami,
        bonsai,
        screen3,
        stornwall,
        //----------------------------------
        none
    }

    [SerializeField]
    private GameObject CutEffect;
    [SerializeField]
    private GameObject CutEffectDart;
    [SerializeField]
    private GameObject CutEffectKimono;
    [SerializeField]
    private GameObject CutEffectLanterns;
    [SerializeField]
    private GameObject CutEffectWaterMeron;
    private GameObject AfterEffect;

    [SerializeField]
    private GameObject CutEffect_wood;

    [SerializeField]
    private GameObject[] m_AfterEffect = new GameObject[4];

    void Awake()
    {
        // A saved sword number of 0 leaves AfterEffect null, so no after-effect is spawned. Any
        // other number n picks m_AfterEffect[n-1]; for example, sword 2 uses element 1.
        int num = SaveLoad.data.playerData.selectedSword;
        if (num != 0)
        {
            AfterEffect = m_AfterEffect[num-1];
        }
    }

    /// <summary>
    /// Effectを出すやつ
    /// </summary>
    /// <param name="_pos">出す位置</param>
    /// <param name="_objkind">出すオブジェクトの名前</param>
    public void EffectPlay(Vector3 _pos, ObjName _objkind = ObjName.none)
    {
        //エフェクトインスタンス
        EffectIns(_pos, _objkind);
    }

    /// <summary>
    /// Effectを出す
    /// </summary>
    /// <param name="_pos">出すPos</param>
    /// <param name="_objkind">出すオブジェクト名</param>
    private void EffectIns(Vector3 _pos, ObjName _objkind)
    {
        //オブジェクトの名前からEffectを探す
        GameObject EffectObj = SelectEffect(_objkind);

        //選んだEffectがnullでなければ
        if (EffectObj != null)
        {
            //Effectを出す
            Instantiate(EffectObj, _pos, Quaternion.identity);
        }

        // Runs whether or not a cut effect was found, so every EffectPlay call adds the sword's
        // after-effect at the same spot.
        if (AfterEffect != null)
        {
            Instantiate(AfterEffect,_pos,Quaternion.identity);
        }
    }

    /// <summary>
    /// 出すEffectを選ぶ
    /// </summary>
    /// <param name="_objkind">オブジェクトの名前</param>
    private GameObject SelectEffect(ObjName _objkind)
    {
        // Makiwara, Scarecrow and tatami share CutEffect, and the nine kinds listed from
        // FoldingScreen to stornwall share CutEffect_wood. Dart, Kimono and WaterMeron each get
        // their own prefab.
        switch (_objkind)
        {
            //各オブジェクトに合わせて出すEffectを決める
            case ObjName.Makiwara:
            case ObjName.Scarecrow:
            case ObjName.tatami:
                return CutEffect;

            case ObjName.Dart:
                return CutEffectDart;
            case ObjName.Kimono:
                return CutEffectKimono;
            case ObjName.WaterMeron:
                return CutEffectWaterMeron;
            case ObjName.FoldingScreen:
            case ObjName.Bamboo:
            case ObjName.Bambooshot:
            case ObjName.Log:
            case ObjName.Arrow:
            case ObjName.Bale:
            case ObjName.bonsai:
            case ObjName.screen3:
            case ObjName.stornwall:
                return CutEffect_wood;
            default: break;
        }

        // Reached for every kind without a case, such as Spider, Lantern or none, so EffectIns
        // skips the cut effect for them.
        return null;
    }
}
