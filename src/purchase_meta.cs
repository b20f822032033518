using UnityEngine;

public class purchase_meta : MonoBehaviour
{
    //set on each item button of the store
    public int number_of_items;
    public int price;
}
