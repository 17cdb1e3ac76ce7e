using UnityEngine;

/// <summary>
/// The skill-name banner of the skill splash, on EffectImageManager.Word.
/// </summary>
public class ImageEfWord : MonoBehaviour
{
    private UILabel _label;

    void Awake()
    {
        _label = transform.Find("Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Shows the name of the card's skill; a card without one shows nothing.
    /// </summary>
    public void Setup(string heroId)
    {
        HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByID(heroId);
        _label.text = config != null && config.SkillKill != null ? config.SkillKill.Name : string.Empty;
    }
}
