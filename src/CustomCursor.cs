/*
 * Draws the mouse cursor as a chain of 20 sprite steps: this object is the head, placed at the
 * mouse, and the other steps trail behind it. Start records the mouse and time, then SpawnChilds
 * builds the steps. Each Update first runs UpdateLocation, then pulls each step toward the one
 * before it and tints every step by the left button. After 3 seconds with no movement or press,
 * the chain is moved 100000 units right.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour {
	public Camera uiCamera;
	public Transform SpritePrefab;

	private Vector3 LastMousePos;
	private float LastMovementTime;
	private float LastUpdateTime;
	
	private float MaxSeparation = 10;
	public static bool DisableSound = false;
	
	private Transform[] TrailSteps = new Transform[20];
	private UISprite[] TrailStepsSprites = new UISprite[20];
	
	private Color ColorSelected = new Color(Color.green.r, Color.green.g, Color.green.b, 1);
	private Color ColorUnSelected = new Color(0.917647058823529f, 	0.0705882352941175f, 0.0705882352941175f, 1);

	public void Start () {
		LastMousePos = Input.mousePosition;
		LastMovementTime = Time.realtimeSinceStartup;
		SpawnChilds ();
	}
	
	public void Update () {
		UpdateLocation ();
		Screen.showCursor = false;
		float CurrentTime = Time.realtimeSinceStartup;
		// Real seconds since the previous Update; on the first frame LastUpdateTime is 0, so the
		// large value collapses every gap at once.
		float MovementDelta = CurrentTime - LastUpdateTime; LastUpdateTime = Time.realtimeSinceStartup;
		float TimeAfterMovement = CurrentTime - LastMovementTime;
		
		Color NewColor = Input.GetMouseButton (0) ? ColorSelected : ColorUnSelected;
		TrailStepsSprites [0].color = NewColor;

		float Speed = MovementDelta * 1100;
		for (int i=1; i<TrailSteps.Length; i++) {
			Vector3 GapVector = TrailSteps [i].localPosition - TrailSteps [i - 1].localPosition;
			float Diff = GapVector.magnitude;
			// The gap shrinks by Speed times ((26 - i) / 20)^3: at 60 fps Speed is about 18.3, so
			// step 1 (factor 1.95) closes up to about 36 units and step 19 (factor 0.043) under 1,
			// which makes the tail lag.
			Diff = Mathf.Max (0, Diff - Speed * Mathf.Pow ((TrailSteps.Length * 1.3f - i) / TrailSteps.Length, 3));
			GapVector = GapVector.normalized * Mathf.Min (Diff, MaxSeparation);
			
			// Runs head to tail using the predecessor's already-moved position; while idle, each
			// step also lands 100000 units right of its predecessor.
			TrailSteps [i].localPosition = TrailSteps [i - 1].localPosition + GapVector + Vector3.right * (TimeAfterMovement > 3 ? 100000 : 0);
			TrailStepsSprites [i].color = NewColor;
		}
		if (TimeAfterMovement > 3) {
			transform.localPosition = Vector3.right * 100000;
		}
	}

	private void UpdateLocation(){
		Vector3 CurrentMousePos = Input.mousePosition;
		float CurrentTime = Time.realtimeSinceStartup;
		float LastStayTime = CurrentTime - LastMovementTime;

		if (Vector3.Distance (CurrentMousePos, LastMousePos) > .1f || Input.GetMouseButton (0))
			LastMovementTime = CurrentTime;

		LastMousePos = CurrentMousePos;
		float Timelived = CurrentTime - LastMovementTime;

		if(uiCamera != null){
			CurrentMousePos.x = Mathf.Clamp01(CurrentMousePos.x/Screen.width);
			CurrentMousePos.y = Mathf.Clamp01(CurrentMousePos.y/Screen.height);
			transform.position = uiCamera.ViewportToWorldPoint(CurrentMousePos);
		} else {
			// Without a camera, pixels are shifted so the screen centre is local (0,0); in either
			// case local z is then fixed at -40.
			CurrentMousePos.x -= Screen.width*.5f;
			CurrentMousePos.y -= Screen.height*.5f;
			transform.localPosition = CurrentMousePos;
		}

		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -40);

		if (Input.GetMouseButton (0) )
			transform.localPosition += new Vector3(Random.value, Random.value, 0)*5;
		
		if (Input.GetMouseButton (0) && !DisableSound) {
			// The sound plays only when cGame.Game is null or the checks show no running, unpaused
			// play; Pause rather than Stop lets it resume where it left off.
			if(cGame.Game == null || !cGame.GameType.IsPlaying || cGame.IsPaused()){
				if(!audio.isPlaying){
					audio.volume = .15f;
					audio.Play();
				}
			} else {
				if(audio.isPlaying){
					audio.Pause();
				}			
			}
		} else if(audio.isPlaying){
			audio.Pause();
		}

		// LastStayTime was taken before the movement check, so this runs only on the first active
		// frame after more than 3 idle seconds, and it pulls the trail onto the head.
		if(LastStayTime > 3 && Timelived < 3){
			for (int i=1; i<TrailSteps.Length; i++) {
				TrailSteps[i].localPosition = transform.localPosition;
			}
		}
	}
	
	public void SpawnChilds(){
		for (int i=0; i<TrailSteps.Length; i++) {
			GameObject Base;
			if(i == 0) Base = gameObject;
			else Base = new GameObject("Step");
			TrailSteps[i] = Base.transform;
			Base.transform.parent = transform.parent;
			Base.transform.localPosition = Vector3.zero;
			Base.transform.localScale = Vector3.one;

			float Random_Angle = Random.Range(0, 360);
			// Sizes fall from 1 at the head toward 0.5: step 10 gets 0.75 and step 19 gets 0.525.
			float Scale = Mathf.Lerp(1, .5f, ((float)i/TrailSteps.Length));

			AddChild(Base.transform, true, Random_Angle, Scale);
			AddChild(Base.transform, false, Random_Angle, Scale);
			
			TrailStepsSprites[i] = TrailSteps[i].GetChild(1).GetComponent<UISprite>();
		}		
	}

	private void AddChild(Transform Parent, bool IsStroke, float Angle, float Scale){
		Transform NewChild = (Transform)Instantiate (SpritePrefab);
		NewChild.parent = Parent;
		UISprite NewSprite = NewChild.GetComponent<UISprite> ();
		NewSprite.MakePixelPerfect ();
		// The stroke is 5 pixels wider and sits under the fill through its lower depth; at Scale
		// 0.75 the sizes truncate to 26 and 22.
		NewSprite.width = (int)((IsStroke ? 35 : 30) * Scale);
		NewSprite.height = (int)((IsStroke ? 35 : 30) *Scale);
		NewSprite.depth = IsStroke ? 900 : 950;
		NewSprite.color = IsStroke ? Color.white : Color.red;
		NewChild.transform.localRotation = Quaternion.Euler (0, 0, Angle);
	}
	
	public void SpawnNewTrailSprite(){
	}
	
	public void SpawnTrailSpriteAtLocation(Vector3 Loc){
	}
}
