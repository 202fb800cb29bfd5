/*
 * Supplies the iOS Facebook implementation to the shared loader, fetching the IOSFacebook
 * component and adding it if absent.
 */
namespace Facebook
{
    using FB;

    public class IOSFacebookLoader : CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
