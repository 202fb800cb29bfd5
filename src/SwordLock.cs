/*
 * Drives the lock overlay on a sword entry. Initialize destroys it at once when the sword is
 * already purchased. UnLock turns the left piece 90 degrees over one second, fades the whole
 * overlay from 1.2 s to 1.7 s, then destroys it. SetColor tints every child image.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class SwordLock : MonoBehaviour
{
    [SerializeField]
    private GameObject m_UnLockLeft;

    public void Initialize( int _id )
    {
        bool l_purchased = SaveLoad.GetSwordPurchaseState( _id );
        if ( l_purchased )
        {
            Destroy( this.gameObject );
        }
    }

    public void UnLock()
    {
        uTweenRotation l_component = uTweenRotation.Begin( m_UnLockLeft, new Vector3( 0, 0, 0 ), new Vector3( 0, 0, 90f ), 1, 0 );
        l_component.method = uTools.EaseType.easeInOutQuint;

        // The fade waits 1.2 s, past the 1 s rotation, so the lock visibly opens before vanishing.
        uTweenAlpha l_con = uTweenAlpha.Begin( this.gameObject, 1, 0, 0.5f, 1.2f );
        l_con.includeChildren = true;
        l_con.AddOnFinished(() =>
        {
            Destroy( this.gameObject );
        });
    }

	public void SetColor(Color _color)
	{
		Image[] Im=GetComponentsInChildren<Image>();
		foreach (Image Img in Im) 
		{
			Img.color=_color;
		}
	}
}
