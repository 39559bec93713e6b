// Stand-in for the legacy Standard Assets bloom effect (UnityStandardAssets.ImageEffects.BloomOptimized),
// of which only enabled is used, and for the ad service's namespace (UnityEngine.Advertisements), which
// three files import and none calls (a namespace crosses assemblies only with a type in it, so it
// holds the service's empty class).
namespace UnityStandardAssets.ImageEffects
{
   public class BloomOptimized : UnityEngine.MonoBehaviour { }
}

namespace UnityEngine.Advertisements
{
   public static class Advertisement { }
}
