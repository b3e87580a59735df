// Stand-in for the AdMob banner plug-in (an ad service, not rebuilt here): it only keeps whether the
// banner shows.
public class AdMobManager
{
    public static AdMobManager instance = new AdMobManager();

    public bool shown { get; private set; }

    public void hide()
    {
        shown = false;
    }

    public void show()
    {
        shown = true;
    }
}
