/*
 * Plays a sprite-sheet animation by moving the main texture offset across a Columns by Rows grid
 * while tinting the material from a gradient. OnEnable sets the tile scale and, in play mode,
 * starts the clock, first waiting through Stop if delay is set. Update passes the elapsed fraction
 * through FrameCurve to get a frame number, and UpdateFrame turns that number into a UV offset.
 * After each full duration the animation either restarts after EachDelay or deactivates its
 * object.
 */
using UnityEngine;
using System.Collections;

namespace Galrero.Animation
{
	[ExecuteInEditMode]
	public class AnimationTileAdvance : MonoBehaviour {
		public bool loop = true;
		public float duration = 1.0f;
		public int Columns = 4;
		public int Rows = 4;
		public int Count = 16;
		public AnimationCurve FrameCurve = AnimationCurve.Linear(0f,0f,1f,16f);
		public string ShaderColor = "_TintColor";
		public float delay;
		public float EachDelay;
		public Gradient Color;
		private Material materialCopy;
		private int lastFrame = -1;
		private float StartTime;
		private int _xCurrentIndex;
		private bool _xPlaying = false;

		
		
		void Start() {
			//Create a copy material so we dont modify the original asset
			materialCopy = new Material(renderer.sharedMaterial);
			renderer.sharedMaterial = materialCopy;
		}
		
		void Update ()
		{
			if (!_xPlaying)
			{
				return;
			}
			
			// This is the fraction of duration elapsed since StartTime; 0.5 means halfway through
			// the cycle.
			float complete = (Time.time - StartTime) / this.duration;
			if (complete > 1f)
			{
				if (loop)
				{
					// Stop clears _xPlaying at once, so Update returns early during the wait and
					// this branch does not start further coroutines.
					StartCoroutine(Stop(EachDelay));
				}
				else
				{
					this.gameObject.SetActive(false);
				}
				return;
			}
			
			complete = Mathf.Clamp01(complete);
			
			// The default curve maps 0..1 linearly to 0..16 and the cast truncates, so complete
			// 0.5 gives frame 8.
			int currentIndex = (int)FrameCurve.Evaluate(complete);             	
			
			_xCurrentIndex = (int)currentIndex;
			
			renderer.sharedMaterial.SetColor (ShaderColor, Color.Evaluate(complete)); 
			
			UpdateFrame (_xCurrentIndex);
		}
		
		IEnumerator Stop(float f)
		{	
			_xPlaying = false;
			yield return new WaitForSeconds(f);
			renderer.enabled = true;
			_xPlaying = true;
			StartTime = Time.time;
		}
		
		void UpdateFrame (int currentIndex)
		{					
			// Setting the offset is skipped when the frame is unchanged.
			if (currentIndex == lastFrame)
			{
				return;	
			}
			
			//Correct current index so it never get outside the array
			if (currentIndex >= Count)
			{
				currentIndex = Count-1;				
			}			
			
			int column = currentIndex % Columns;
			// Rows are counted from the bottom because UV origin is bottom-left. Example with a
			// 4x4 grid: frame 6 gives column 2 and row 4-(1+1)=2, so the offset is (0.5, 0.5).
			// Frame 0 gives offset (0, 0.75), the top-left cell.
			int row = Rows - ((currentIndex-column) / Columns + 1);
			
			float OffsetY = ((float)row / (float)Rows);				
			float OffsetX = ((float)column / (float)Columns);
			
			Vector2 offset = new Vector2(OffsetX,OffsetY);
			
			renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
			
			lastFrame = currentIndex;
		}
		
		void OnEnable()
		{
			// The scale makes one grid cell fill the surface, and it runs in edit mode too.
			Vector2 scale = new Vector2 ( (1.0f / Columns),(1.0f / Rows));
			renderer.sharedMaterial.SetTextureScale ("_MainTex", scale);	
			
			if (!Application.isPlaying)
			{
				return;	
			}
			
			renderer.enabled = false;	
			StartTime = Time.time;	
			
			if (delay > 0f)
			{
				StartCoroutine(Stop(delay));
			}
			else
			{
				renderer.enabled = true;	
				_xPlaying = true;	
			}
			
		}
		
		void OnDisable()
		{
			// Stopping here cancels a pending Stop, so a disabled object does not resume playing.
			StopAllCoroutines();
		}

	}
}
