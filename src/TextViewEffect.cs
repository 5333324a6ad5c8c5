using UnityEngine;

public class TextViewEffect : MonoBehaviour {
	public TypewriterEffect TypeTextEffect;
	public float TimeShow = 15.0f; //Thời gian timeout thì nhảy effect typo
	public bool checkPause = true;
	public float TimeCount = 0.0f;
	public Color ColorTo;
	public bool isPause = false;
	// Use this for initialization
	void Start () {
		EventDelegate.Add(TypeTextEffect.onFinished,FinishTypeEffect); //Khi nào type effect xong thì chạy 
	}
	
	// Update is called once per frame
	void Update () {
		// Difficulty 1 hides this object, which also stops this Update running.
		if(GUI_Menu.Difficulty == 1)
		{
		if(gameObject.activeInHierarchy)
		gameObject.SetActive(false);
		}
		TimeCount +=Time.deltaTime; //Tăng thời gian
		// With TimeShow 15, the hint replays every 15 seconds, whether or not typing has finished.
		if(TimeCount > TimeShow) //quá thời gian cho phép thì kêu hàm ResetTextGive
		{
			ResetTextGive();
		}
	}
	public void FinishTypeEffect()//Hàm TypeEffect khi xong
	{
		// Added on each finish; ResetTextGive destroys it, so one exists per cycle.
		gameObject.AddComponent<TweenColor>(); //Tween color
		gameObject.GetComponent<TweenColor>().to = ColorTo;
		gameObject.GetComponent<TweenColor>().duration = 0.5f;
		gameObject.GetComponent<TweenColor>().style = UITweener.Style.PingPong; // loop qua lai
	}
	public void ResetTextGive()//Reset
	{
		 
		gameObject.GetComponent<UILabel>().text = gameObject.GetComponent<UILabel>().text+" ";
		TypeTextEffect.ResetToBeginning();
		// Restores the start colour before removal; the TweenColor is there only when typing
		// finished.
		if(gameObject.GetComponent<TweenColor>() != null){
		gameObject.GetComponent<TweenColor>().ResetToBeginning() ; //reset màu
		Destroy(gameObject.GetComponent<TweenColor>());
		}
		TimeCount = 0.0f; //reset timecount về 0 
	}
}
