using UnityEngine;

/// <summary>
/// Plays each one-shot effect sent with OnInstantSfx: the ReusableInstantSfx child of the impact
/// effects container that is named after it, moved to the given position.
/// </summary>
public class InstantSfxManager : MonoBehaviour
{
    Transform _container = null;

    #region MONO

    void Awake ()
    {
        _container = GameObject.Find(GameConfig.ImpactSfxContainerName).transform;
        Events.OnInstantSfx.Connect(this, OnInstantSfx);
    }

    /// <summary>
    /// Disconnected here so the static event does not call into a destroyed manager after a scene
    /// change.
    /// </summary>
    void OnDestroy()
    {
        Events.OnInstantSfx.Disconnect(this);
    }

    #endregion MONO

    #region EVENT HANDLERS

    public void OnInstantSfx(object dispatcher, Vector3 position, InstantSfxNames sfxName)
    {
        foreach (Transform child in _container)
        {
            if (child.name == sfxName.ToString())
            {
                child.GetComponent<ReusableInstantSfx>().Activate(position);
                break;
            }
        }
    }

    #endregion EVENT HANDLERS
}
