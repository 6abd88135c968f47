// Stand-in for the ads SDK's ad location states.
namespace BelviNia.TJAndroid.Ads
{
    public class AdLocation
    {
        public enum AdLocState
        {
            Open,
            Close
        }
    }
}
