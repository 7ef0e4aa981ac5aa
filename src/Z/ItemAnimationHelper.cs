/*
 * Caches the ActionItem on the same object in Awake, and _item stays null if there is none.
 */
using UnityEngine;
namespace Z
{
    public class ItemAnimationHelper : MonoBehaviour
    {


        public ActionItem _item = null;

        // Use this for initialization
        void Awake()
        {
            _item = gameObject.GetComponent<ActionItem>();


        }
    }
}
