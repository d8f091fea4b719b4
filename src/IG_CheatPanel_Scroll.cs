using UnityEngine;

/// <summary>
/// A scrolling list of cheat buttons: AddItem puts a button (named and labelled by its label) under
/// m_grid; a click calls back with the item's key.
/// </summary>
public class IG_CheatPanel_Scroll : MonoBehaviour
{
    public delegate void CheatItemBtnClickedCB(string key);

    public GameObject m_grid;

    CheatItemBtnClickedCB m_cbClicked;

    public void SetCheatItemBtnClickedCB(CheatItemBtnClickedCB cb) { m_cbClicked = cb; }

    public void AddItem(string label, string key) {
        GameObject item = new GameObject(label);
        item.transform.parent = (m_grid != null ? m_grid : gameObject).transform;
        item.AddComponent<UILabel>().text = label;
        item.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => {
            if (m_cbClicked != null)
                m_cbClicked(key);
        }));
    }
}
