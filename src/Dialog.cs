/*
 * Base for menu dialogs. Call Initialize before Show and Hide; it resets the local position and
 * caches the menu singleton.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {

    public GameObject[] LeftObjects;
    public GameObject[] RightObjects;


    protected MenuAPI _MenuAPI;

    protected DialogName _DialogName;

    protected bool _Visible;


    public virtual void Initialize() {
        CommonUtils.ResetLocalPosition(gameObject);

        _MenuAPI = MenuAPI.Instance;
    }
    public virtual void ApplyLanguage() {

    }

    /// <summary>
    /// Activates or deactivates the whole hierarchy, and tracks the state in _Visible for the
    /// Visible property.
    /// </summary>
    public virtual void Show() {
        gameObject.SetActiveRecursively(true);

        _Visible = true;
    }

    public virtual void Hide() {
        gameObject.SetActiveRecursively(false);

        _Visible = false;
    }

    public bool Visible {
        get {
            return _Visible;
        }
    }

    /// <summary>
    /// Returns false only when no network route is reported at all.
    /// </summary>
    protected bool CheckInternet() {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return false;
        } else {
            return true;
        }
    }
}
