/*
 * Banner ad callbacks for clicks and shows, each receiving a single int argument.
 */
namespace ByteDance.Union
{
    public interface IBannerAdInteractionListener
    {
        void OnAdClicked(int var2);

        void OnAdShow(int var2);
    }
}
