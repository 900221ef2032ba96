/*
 * Toggles between the awards and characters panels so that only one shows at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MePanelScript : MonoBehaviour
{
    public GameObject AwardsPanel;
    public GameObject CharactersPanel;
    public RectTransform awardPanelContentPanel;

    public void AwardsBtn()
    {
        CharactersPanel.SetActive(false);
        AwardsPanel.SetActive(true);

        // Each opening passes this content panel to the awards singleton.
        AwardsScripts.instance.awardPanelContentObj = awardPanelContentPanel;
    }

    public void CharactersBtn()
    {
        AwardsPanel.SetActive(false);
        CharactersPanel.SetActive(true);
    }
}
