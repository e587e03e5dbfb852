// The first scene's part for achievements and Google Play: the
// AchievementManager with its config from Resources, and the GooglePlayGameServicesManager on the object the Java
// side of the plugin sends to.
using UnityEngine;

namespace Player
{
    public static class Online
    {
        public static void AddToBoot(GameObject managers)
        {
            managers.AddComponent<AchievementManager>().m_AchievementConfig = managers.AddComponent<AchievementConfigXMLResources>();
            Build.Add<GooglePlayGameServicesManager>(managers, GooglePlayServicesJava.Receiver);
        }
    }
}
