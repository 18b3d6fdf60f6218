/*
 * Disables the mode 2 button and sets its normal color to white, unless an earlier run stored a
 * nonzero isMode2 flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
  public Button mode2Button;
  private int isLvl2;

  private void Awake()
  {
    this.isLvl2 = PlayerPrefs.GetInt("isMode2", 0);
    if (this.isLvl2 != 0)
      return;
    ColorBlock colors = this.mode2Button.colors;
    colors.normalColor = Color.white;
    this.mode2Button.colors = colors;
    this.mode2Button.interactable = false;
  }
}
