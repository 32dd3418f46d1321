/*
 * A single reward entry that shows an icon and a value text. Enable and Disable toggle its whole
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionReward : MonoBehaviour
{
    [SerializeField] private Image _RewardIcon;
    [SerializeField] private Text _RewardValue;

    public void SetIcon(Sprite icon)
    {
        _RewardIcon.sprite = icon;
    }

    public void SetValue(string value)
    {
        _RewardValue.text = value;
    }

    public void Disable()
    {
        this.gameObject.SetActive(false);
    }

    public void Enable()
    {
        this.gameObject.SetActive(true);
    }
}
