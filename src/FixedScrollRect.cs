/*
 * A ScrollRect that, when it is not being dragged and is moving slowly, pulls its first child's
 * content toward the nearest multiple of the child InfiniteScroll's ItemScale. Position and
 * velocity are read along that scroll's direction, with vertical values negated so both axes share
 * one sign convention. Dragging, or an arrow-driven scroll whose flag lives on InfiniteScroll,
 * suspends the snap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
// ドラッグ終了時 徐々にタイルのスナップイン
public class FixedScrollRect : ScrollRect
{
	// 指を離した際にスナップイン行う力
	private const float POWER = 10;

	private InfiniteScroll _infinityScroll;

	private InfiniteScroll infinityScroll
	{
		get
		{
			if (_infinityScroll == null)
			{
				_infinityScroll = GetComponentInChildren<InfiniteScroll>();
			}
			return _infinityScroll;
		}
	}

	public bool isDrag { get; private set; }


    // ----------------------------------------
    /// <summary>
    /// コンテンツの移動速度を求める。
    /// </summary>
    private float Velocity
	{
		get
		{
			float _velocity;

			if ( infinityScroll.direction == InfiniteScroll.Direction.VERTICAL )
			{
				_velocity = -velocity.y;
			}
			else
			{
				_velocity = velocity.x;
			}

			return _velocity;
		}
	}

	private RectTransform _rectTransform;


	/// <summary>
	/// コンテンツの位置を求める。
	/// </summary>
	private float AnchoredPosition
	{
        get
        {
			if( _rectTransform == null )
			{
				// コンテンツのトランスフォーム取る前処理
				_rectTransform = transform.GetChild( 0 ).GetComponent<RectTransform>();
			}

			float _position;

			if( infinityScroll.direction == InfiniteScroll.Direction.VERTICAL )
			{
				_position = -_rectTransform.anchoredPosition.y;
			}
			else
			{
				_position = _rectTransform.anchoredPosition.x;
			}
			
			return _position;
		}
		set{

			if( infinityScroll.direction == InfiniteScroll.Direction.VERTICAL )
			{
				// Writing one axis zeroes the other. _rectTransform is filled by the getter, which
				// Update reads before any write.
				_rectTransform.anchoredPosition = new Vector2( 0, -value );
			}
			else
			{
				_rectTransform.anchoredPosition = new Vector2( value, 0 );
			}
		}
	}


	//タイルが回るタイミングと正位置のずれを吸収するための値 これを足して初期位置にする
	private float padding
	{
		get
		{
			return transform.localPosition.x % infinityScroll.ItemScale;
		}
	}

	/// <summary>
	/// AreaScroll側で矢印が押された場所にカーソルを移動させているかどうかのフラグを直接操作する用
	/// </summary>
	private bool IsArrowScroll
	{
		get
		{
			return infinityScroll.IsArrowScroll;
		}
		set
		{
			infinityScroll.IsArrowScroll = value;
		}
	}

	void Update()
	{
		if ( !isDrag  && Mathf.Abs( Velocity ) <= 200 && !IsArrowScroll )
		{
			// C# % keeps the sign of the dividend, so amari lies strictly between -ItemScale and
			// ItemScale.
			float amari = ( AnchoredPosition + padding ) % infinityScroll.ItemScale;

			// Past the halfway point the content heads to the next multiple away from zero;
			// otherwise it heads back to the previous one. For example, with ItemScale 100 and
			// padding 0, 170 moves toward 200, 130 toward 100, and -170 toward -200.
			if ( Mathf.Abs( amari ) > infinityScroll.ItemScale / 2 )
			{
				float addJunk = infinityScroll.ItemScale * ( AnchoredPosition > 0 ? 1 : -1 );
				// Each frame covers a fixed fraction of the remaining gap, deltaTime times POWER,
				// so the content eases in rather than jumping.
				AnchoredPosition += ( addJunk - amari ) * Time.deltaTime * POWER;
			}
			else
			{
				AnchoredPosition -= amari * Time.deltaTime * POWER;
			}
		}
	}

	public override void OnBeginDrag( PointerEventData eventData )
	{
		base.OnBeginDrag( eventData );

		// ドラッグ開始時に矢印移動をやめる
		IsArrowScroll = false;

		isDrag = true;
	}


	public override void OnEndDrag( PointerEventData eventData )
	{
		base.OnEndDrag( eventData );

		isDrag = false;
	}

}
