using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ten-card draw effect: deals the cards on its CardGrid. The grid's Button1 draws again,
/// Button2 closes.
/// </summary>
public class LianChou : MonoBehaviour
{
    /// <summary>
    /// The card face that each dealt card makes for itself (CardAnimaControl).
    /// </summary>
    public GameObject PreCardMsLoad;
    public CardGrid CardGrid;

    private Chouka.AgainOneCard _callback;
    private float _musicVolume;

    void Awake()
    {
        MouseClickEvent.Get(CardGrid.Button1).onClick = OnAgainBtn;
        MouseClickEvent.Get(CardGrid.Button2).onClick = OnCloseBtn;
    }

    /// <summary>
    /// callback runs when the player draws again, with this effect's object.
    /// </summary>
    public void Setup(List<HeroConfig> configs, Chouka.AgainOneCard callback)
    {
        // The music level is kept from before the first draw, since the grid mutes it for each
        // draw.
        if (!gameObject.activeSelf)
        {
            _musicVolume = AudioTool.musicVolume;
        }
        _callback = callback;
        gameObject.SetActive(true);
        CardGrid.Reset();
        CardGrid.ResetBtn();
        CardGrid.Setup(configs);
    }

    /// <summary>
    /// Takes the cards back, hides the effect and restores the music.
    /// </summary>
    public void Clear()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        CardGrid.Clear();
        gameObject.SetActive(false);
        AudioTool.musicVolume = _musicVolume;
    }

    void OnAgainBtn(GameObject source)
    {
        if (_callback != null)
        {
            _callback(gameObject);
        }
    }

    void OnCloseBtn(GameObject source)
    {
        Clear();
    }
}
