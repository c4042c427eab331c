/*
 * Shows how many customers have entered, next to the level's total.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerUI : MonoBehaviour
{
    [Header("Managers")]
    public UiManager uiManager;
    [Header("Variables")]
    public int totalCustomers;
    public int customerEnter;
    [Header("UI Stuff")]
    public Text customerEnterText;
    public Text customerTotalText;
    // Start is called before the first frame update
    void Start()
    {
        customerEnterText.text = "0";
    }

    public void setTotalcustomers(int customers)
    {
        // For example, 12 gives "/12", which is shown beside the running count.
        customerTotalText.text = "/" + customers.ToString();
    }

    public void updateCustomer()
    {
        customerEnter++;
        customerEnterText.text = customerEnter.ToString();
    }
}
