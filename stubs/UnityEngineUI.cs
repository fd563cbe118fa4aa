// Stand-in for the Unity engine's UI, scene and navigation modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.AI): only the members the game's scripts use.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		string value;
		public string text {
			get { return value; }
			set { this.value = value; EngineLoop.Show ("text: " + name + " = \"" + value + "\""); }
		}
	}

	public class Image : Behaviour {
		float fill = 1;
		public Color color = new Color (0, 0, 0, 1);
		public float fillAmount {
			get { return fill; }
			set { fill = value; EngineLoop.Show ("bar: " + name + " = " + value); }
		}
	}

	public class Button : Behaviour {
		bool selectable = true;
		public bool interactable {
			get { return selectable; }
			set {
				if (selectable != value)
					EngineLoop.Show ((value ? "selectable: " : "not selectable: ") + name);
				selectable = value;
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>The scene changes at the next frame.</summary>
		public static void LoadSceneAsync (string sceneName) {
			EngineLoop.pendingScene = sceneName;
		}
	}
}

namespace UnityEngine.AI {

	public class NavMeshAgent : Behaviour {
	}
}
