using UnityEngine;

/// <summary>
/// カメラの動き
/// </summary>
public class CameraMove : MonoBehaviour {

    /// <summary>
    /// Must be assigned, because Update reads it every frame.
    /// </summary>
    [SerializeField]
    private Transform target; // 追跡するキャラクター

    [SerializeField]
    private float Speed = 5.0f; // 追跡する速さ

    [SerializeField]
    private float WidthKeep = 8.0f;

    private float Angle;
    private float DefPosY;

    // Use this for initialization
    void Start() {
        //初期のY座標を保存
        DefPosY = this.transform.localPosition.y;
    }

    // Update is called once per frame
    void Update() {
        //角度をずらす
        this.transform.position = new Vector3(target.position.x, target.position.y + Mathf.Sin(Angle) / WidthKeep, target.position.z);
        //キャラに合わせて移動
        this.transform.position = target.position;
    }
}
