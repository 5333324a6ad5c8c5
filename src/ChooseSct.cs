using UnityEngine;
using System.Collections;

public class ChooseSct : MonoBehaviour {

	public Animator Ani;

	// Use this for initialization
	void Start () {
		Ani=gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 클릭 후 재생하는 함수.
	/// </summary>
	public void Choose()
	{
		// This stops the position tween before the confirm animation plays.
		Destroy(GetComponentInParent<TweenPosition>()); // tween 제거
		Ani.SetBool("Choose",true);
		StartCoroutine("ReturnChoose");
	}

    IEnumerator ReturnChoose()
	{
		// This uses scaled time, so Choose stays true for one game second.
		yield return new WaitForSeconds(1);
		Ani.SetBool("Choose", false);
		yield break;
	}
}
