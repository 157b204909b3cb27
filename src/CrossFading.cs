/*
 * Cross-fades two stacked GUITextures through a numbered image series, loaded from Resources as
 * imagePathPrefix + imageNamePrefix + index, for indices 1 to totalImage. Start shows image 1
 * opaque and image 2 transparent; StartFading, invoked after fadeInterval, sets doFading and
 * resets timeLeft to fadeDuration. Update fades one canvas out and the other in until timeLeft
 * runs out. It then loads the next image into the canvas that faded out and schedules the next
 * fade, with counter's parity choosing the direction.
 */
using UnityEngine;

public class CrossFading : MonoBehaviour {


	public float fadeDuration = 1f;
	public float fadeInterval = 1f;
	public	bool		doFading = false;
	public	GUITexture	imageCanvus1;
	public	GUITexture	imageCanvus2;
	public  string      imagePathPrefix = string.Empty;
	public  string      imageNamePrefix = string.Empty;
	public  int         totalImage =5;


	float	fadeDelay = 1f;

	// Keeping track of time for fades
	float	timeLeft;

	int		counter;
	int     lastImageIndex;

	//the default color which guitexure has
	Color c;
	//final alpha to control transparency
	float alpha;

	void Start()
	{		
		imageCanvus1.texture = LoadTexture(1);
		imageCanvus2.texture = LoadTexture(2);

		// c ends up holding imageCanvus2's colour, and UpdateFading uses that RGB for both
		// canvases.
		c = imageCanvus1.color;
		imageCanvus1.color = new Color(c.r,c.g,c.b,1);//1 means  only  drive frist guitextrue
		c = imageCanvus2.color;
		imageCanvus2.color = new Color(c.r,c.g,c.b,0);//0 means not drive  last guitextrue 
		this.lastImageIndex = 2;//begin with 2

		Invoke("StartFading",this.fadeInterval);
	}

	void	Update()
	{
		if(doFading)
		{
			timeLeft -= Time.deltaTime;
			
			if(timeLeft >= 0)
			{
				if(counter%2==0)
				{
					UpdateFading(imageCanvus1,FadeDirection.FadeOut);
					UpdateFading(imageCanvus2,FadeDirection.FadeIn);
				}
				else
				{
					UpdateFading(imageCanvus1,FadeDirection.FadeIn);
					UpdateFading(imageCanvus2,FadeDirection.FadeOut);
				}

			}
			else
			{
			
				counter++;
				doFading = false;
				
				
				this.lastImageIndex ++;
				
				// Wraps past totalImage: with 5 images, index 6 becomes 1.
				this.lastImageIndex = this.lastImageIndex>this.totalImage ?1 :this.lastImageIndex;
				
				
				// counter was just incremented: after the first fade it is 1, so imageCanvus1,
				// which just faded out, gets the next image.
				if(counter %2 ==0)
				{
					imageCanvus2.texture = LoadTexture(lastImageIndex);	
				}
				else
				{
					imageCanvus1.texture = LoadTexture(lastImageIndex);	
				}
				
				
				Invoke("StartFading",this.fadeInterval);
			
			}

		}
	}


	void UpdateFading(GUITexture canvus,FadeDirection fadeDir)
	{
		if(fadeDir==FadeDirection.FadeOut)
		{
					//timeleft -> 0 
			alpha = this.timeLeft/fadeDuration;
					alpha = Mathf.Clamp01(alpha);
			// Fading out peaks at half opacity: with timeLeft 0.5 of a 1 s fade, alpha is 0.5 / 2
			// = 0.25.
			canvus.color = new Color(c.r,c.g,c.b,alpha/2f);
		}
		else
		{
					//0 ->1
			alpha = this.timeLeft/fadeDuration;
		    alpha = Mathf.Clamp01(alpha);
			// Fading in rises as time runs out: timeLeft 0.25 of a 1 s fade gives 0.75.
			canvus.color = new Color(c.r,c.g,c.b,1-alpha);
		}

	}

	private Texture LoadTexture (int imageIndex)
	{
		string file = imagePathPrefix + imageNamePrefix + imageIndex;

		Texture tex = Resources.Load (file, typeof(Texture)) as Texture;
		
		return tex;
	}



	void StartFading()
	{

		doFading = true;
		timeLeft = fadeDuration;
	}
}
