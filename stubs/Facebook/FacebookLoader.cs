// Stand-in for the Facebook SDK loader (FB.CompiledFacebookLoader, IFacebook, FBComponentFactory, IfNotExist, IOSFacebook).
using UnityEngine;

namespace FB
{
	public interface IFacebook
	{
	}

	public enum IfNotExist
	{
		AddNew,
		ReturnNull
	}

	// The platform Facebook component (does nothing here).
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}

	public static class FBComponentFactory
	{
		const string ObjectName = "UnityFacebookSDKPlugin";
		static GameObject s_Object;

		// The component of type T on the SDK's own persistent object, added when missing if asked.
		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			if (s_Object == null)
			{
				s_Object = new GameObject(ObjectName);
				Object.DontDestroyOnLoad(s_Object);
			}
			T comp = s_Object.GetComponent<T>();
			if (comp == null && ifNotExist == IfNotExist.AddNew)
			{
				comp = s_Object.AddComponent<T>();
			}
			return comp;
		}
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		// The Facebook component this loader handed to the SDK.
		public IFacebook facebook { get; private set; }

		void Start()
		{
			facebook = fb;
			SdkLog.Log("[Facebook] loaded " + (facebook == null ? "nothing" : facebook.GetType().Name));
		}
	}
}
