// Stands in for ex2D, the 2D sprite plug-in: sprite, text and sprite-animation components as plain state holders.
using UnityEngine;

namespace ex2D {
	public static class Version {}
}

public class exAtlas {}

public class exSpriteBase : MonoBehaviour {
	public Color color = Color.white;
	public Vector2 scale = new Vector2(1, 1);
}

public class exSprite : exSpriteBase {
	public exAtlas atlas;
	public int index;

	public void SetSprite (exAtlas _atlas, int _index, bool _useTextureOffset) {
		atlas = _atlas;
		index = _index;
	}
}

public class exSpriteFont : exSpriteBase, ITextSource {
	string text_ = "";
	public string text {
		get { return text_; }
		set { text_ = value ?? ""; }
	}
	public string Text { get { return text_; } }
}

[RequireComponent(typeof(exSprite))]
public class exSpriteAnimation : MonoBehaviour {
	public string defaultAnimation = "";
	public string currentAnimation = "";
	public int frame;

	public void PlayDefault () {
		currentAnimation = defaultAnimation;
		frame = 0;
	}
	public void SetFrame (string _name, int _frame) {
		currentAnimation = _name;
		frame = _frame;
	}
	/// <summary>
	/// This stub's Pause does nothing, whereas ex2D's Pause halts the playing animation.
	/// </summary>
	public void Pause () {}
}
