/*
 * Static accessors that return the scene singletons, so callers reach the prefab list, camera,
 * effects and car controller through one class.
 */
using Assets.Scripts.Car;

namespace Assets.Scripts.Misc
{
	public class ServiceLocator
	{
		public static PrefabList GetPrefabList ()
		{
			return PrefabList.Instance;
		}

		public static CameraController GetSceneAnimationController ()
		{
			return CameraController.Instance;
		}

		public static EffectController GetEffectController ()
		{
			return EffectController.Instance;
		}

		/// <summary>
		/// The car controller is fetched from the play scene controller on each call and is not
		/// cached.
		/// </summary>
		public static ICarController GetCarController ()
		{
			return PlaySceneController.Instance.GetCarController ();
		}
	}
}
