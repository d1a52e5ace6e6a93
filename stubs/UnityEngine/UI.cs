// Stand-ins for Unity's UI components (UnityEngine.UI): a Text that reports each change of its
// text to the host, and an Image whose raycastTarget says whether its button takes clicks.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string shown = string.Empty;

		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

		public string text
		{
			get { return shown; }
			set
			{
				// As in Unity, null shows as an empty text.
				string next = value ?? string.Empty;
				if (next == shown) return;
				shown = next;
				if (Engine.TextChanged != null) Engine.TextChanged(this);
			}
		}
	}

	public class Image : Behaviour
	{
		public bool raycastTarget { get; set; } = true;
	}
}

// Named in a using directive only.
namespace UnityEngine.SocialPlatforms
{
	internal static class Placeholder { }
}
