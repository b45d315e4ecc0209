// Stand-in for the EZGUI / SpriteManager 2 UI kit: sprites and texts keep their state (shown, colour,
// frame) and animations advance while they play; a press of a control, while it is enabled, shown
// and input is not blocked, calls its methodToInvoke by name on scriptWithMethodToInvoke.
using System.Collections.Generic;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;
	bool _Hidden;

	public void Hide(bool hide) { _Hidden = hide; }
	public bool IsHidden() { return _Hidden; }
	public void SetColor(Color c) { color = c; }
}

public class SimpleSprite : SpriteRoot { }

public class SpriteText : SpriteRoot
{
	public string Text = "";
}

public class UVAnimation
{
	public const float FrameRate = 15;
	int _Position;
	readonly int _FrameCount;

	public UVAnimation(int frameCount) { _FrameCount = frameCount; }

	public int GetCurPosition() { return _Position; }
	public int GetFrameCount() { return _FrameCount; }

	internal void SetPosition(int position) { _Position = position; }

	// False once the last frame is reached
	internal bool Step() { return _Position < _FrameCount - 1 && ++_Position < _FrameCount - 1; }
}

public class AutoSprite : SpriteRoot
{
	// The frames of each animation, as the sprite's atlas would give them
	public int FrameCount = 10;
	readonly Dictionary<int, UVAnimation> _Anims = new Dictionary<int, UVAnimation>();
	UVAnimation _Current;
	bool _Playing;
	float _Timer;

	public int CurrentFrame { get { return _Current == null ? 0 : _Current.GetCurPosition(); } }

	public virtual void Start()
	{
		if (_Current == null) _Current = GetAnim(0);
	}

	public UVAnimation GetAnim(int index)
	{
		if (!_Anims.ContainsKey(index)) _Anims[index] = new UVAnimation(FrameCount);
		return _Anims[index];
	}

	public void PlayAnim(int index)
	{
		_Current = GetAnim(index);
		_Current.SetPosition(0);
		_Playing = true;
		_Timer = 0;
	}

	public void SetCurFrame(int frame)
	{
		Start();
		_Current.SetPosition(frame);
		_Playing = false;
	}

	public void PauseAnim() { _Playing = false; }
	public void UnpauseAnim() { _Playing = _Current != null; }

	void Update()
	{
		for (_Timer += Time.deltaTime; _Playing && _Timer >= 1 / UVAnimation.FrameRate; _Timer -= 1 / UVAnimation.FrameRate)
		{
			_Playing = _Current.Step();
		}
	}
}

public class PackedSprite : AutoSprite { }

public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public SpriteText spriteText;

	public bool Press()
	{
		if (!controlIsEnabled || !gameObject.active || UIManager.instance.blockInput) return false;
		OnPress();
		if (scriptWithMethodToInvoke) Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
		return true;
	}

	protected virtual void OnPress() { }
}

public class UIStateToggleBtn : UIButton
{
	int _State;

	public int StateNum { get { return _State; } }

	public void SetToggleState(int state) { _State = state; }

	protected override void OnPress() { _State = 1 - _State; }
}

public class UISlider : UIButton
{
	public float Value;
	float _Next;

	public bool Slide(float value)
	{
		_Next = value;
		return Press();
	}

	protected override void OnPress() { Value = Mathf.Clamp01(_Next); }
}

public interface IUIListObject
{
	int Index { get; }
}

public delegate void ItemSnappedDelegate(IUIListObject item);

public class UIScrollList : MonoBehaviour
{
	class Item : IUIListObject
	{
		public int Index { get; set; }
	}

	public bool controlIsEnabled = true;
	ItemSnappedDelegate _OnSnapped;
	Item _Snapped = new Item();
	int _Target = -1;
	float _Timer;

	public IUIListObject SnappedItem { get { return _Snapped; } }

	public void AddItemSnappedDelegate(ItemSnappedDelegate del) { _OnSnapped += del; }

	public void ScrollToItem(int index, float scrollTime)
	{
		_Target = index;
		_Timer = scrollTime;
		if (scrollTime <= 0) Snap();
	}

	void Update()
	{
		if (_Target >= 0 && (_Timer -= Time.deltaTime) <= 0) Snap();
	}

	void Snap()
	{
		_Snapped = new Item { Index = _Target };
		_Target = -1;
		if (_OnSnapped != null) _OnSnapped(_Snapped);
	}
}

public class UIBistateInteractivePanel : MonoBehaviour
{
	public bool Revealed { get; private set; }

	public void Reveal() { Revealed = true; }
	public void Hide() { Revealed = false; }
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP }

	public INPUT_EVENT evt;
	public Vector3 devicePos;
}

public delegate void PointerInfoDelegate(POINTER_INFO ptr);

// One a scene, made when first asked for; tells its listeners of each press of the pointer
public class UIManager : MonoBehaviour
{
	static UIManager _Instance;
	public bool blockInput;
	PointerInfoDelegate _Listeners;

	public static UIManager instance
	{
		get
		{
			if (!_Instance) _Instance = new GameObject("UIManager").AddComponent<UIManager>();
			return _Instance;
		}
	}

	public void AddMouseTouchPtrListener(PointerInfoDelegate del) { _Listeners += del; }

	void Update()
	{
		if (!blockInput && Input.GetMouseButtonDown(0) && _Listeners != null)
		{
			_Listeners(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS, devicePos = Input.mousePosition });
		}
	}
}
