// Stand-in for the in-app billing kit: the shop's purchase component. Nothing can be bought.
using UnityEngine;

namespace Soomla.Store.Example
{
	public class InAppPurchase : MonoBehaviour { }
}
