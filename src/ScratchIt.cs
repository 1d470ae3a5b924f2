/*
 * Lets the player erase a textured surface with the mouse, like a scratch card. ResetCovering
 * copies the renderer's original texture into a writable Texture2D, and Start prepares a brush
 * buffer of fully transparent pixels. While the left button is held, Update raycasts from the main
 * camera. On a hit to this object, it turns the hit's texture coordinate into pixels and writes a
 * brushSize square of the brush there. Texture uploads and the ScratchCompleted estimate run only
 * at refreshRate. With interpolation on, erasing runs at that rate too and fills the path from the
 * previous point.
 */
using UnityEngine;

public class ScratchIt : MonoBehaviour 
{
   // Do you want to interpolate mouse movement? Say yes if your Brush size is small
   public bool interpolateMovement=true;
   // Size of the eraser. 
   public int brushSize = 30;
   
   /// <summary>
   /// Read as a number, the enum is frames per second: _30_FPS gives Update an interval of 1/30 s,
   /// about 0.033 s.
   /// </summary>
   public RefreshRate refreshRate = RefreshRate._30_FPS;
   /// <summary>
   /// Jumps longer than this many pixels skip interpolation. The value also caps the steps walked
   /// per segment.
   /// </summary>
   [SerializeField]
   [Range(10,500)] // Control how many itarations are calculated for the interpolation
   private int maxCycleByInterpolation = 100;
   /// <summary>
   /// Stride for alpha sampling: 5 reads every fifth pixel.
   /// </summary>
   [SerializeField]
   [Range(1,10)] // Used in updatePercentage.
   private int alphaCheckPrecision = 5;

   [SerializeField]
   private float scratchCompleted;
   public float ScratchCompleted{get{return this.scratchCompleted;}}
   
   private Color[] brush;
   private Color32[] data;
   private Texture2D tex;
   private float timer;
   private Vector2 oldPosition;
   private RenderTexture rt;
	private Texture2D current;



   void Start () 
   {
      oldPosition = Vector2.zero;
      timer = 0;
	   // Must be set before ResetCovering, which reads current.
	   current = this.GetComponent<Renderer>().material.GetTexture(0) as Texture2D;
	   ResetCovering();
      int bufferSize = current.width * current.height;
      brush = new Color[bufferSize];
      
      for(int i=0;i<bufferSize;i++)
      {
         brush[i] = new Color(0.0f, 0.0f, 0.0f, 0.0f);
      }
   }
   
   public void ResetCovering()
   {
      data = current.GetPixels32();
      Texture2D recoveringTex = new Texture2D(current.width,current.height);
      recoveringTex.SetPixels32(data);
      this.GetComponent<Renderer>().material.SetTexture(0, recoveringTex);
      if(this.tex != null)
         Destroy(this.tex);
      this.tex = recoveringTex;
      this.tex.Apply();
      updatePercentage();
   }
   
   void Update () 
   {
      timer += Time.deltaTime;
      if (Input.GetMouseButton(0))
      {
         Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
         RaycastHit hit = new RaycastHit();
         Physics.Raycast(ray, out hit);
         try{ // this solution avoid error at runtime by wrapping a try catch, but isn't very clean
            if(hit.collider.gameObject == this.gameObject)
            {
               if(!interpolateMovement)
                  this.scratch(new Vector2(hit.textureCoord.x * tex.width, hit.textureCoord.y * tex.height));
               // timer also grows while the button is up, so the first touch after a pause passes
               // this check at once.
               if(timer > 1.0f/(int)refreshRate)
               {
                  if(interpolateMovement)
                     this.scratch(new Vector2(hit.textureCoord.x * tex.width, hit.textureCoord.y * tex.height));
                  updatePercentage();
                  tex.Apply();
                  timer = 0;
               }
            }
         }catch{}
      }
   }
  
   /// <summary>
   /// Example: a 100×100 texture with stride 5 gives 2000 samples and a full-alpha total of 510000.
   /// A sampled alpha sum of 255000 then yields 0.5.
   /// </summary>
   public void updatePercentage()
   {
      Color32[] pixel = this.tex.GetPixels32();
      float hidePercentage = 0;
      for(int i=0;i<pixel.Length;i+=this.alphaCheckPrecision)
      {
         hidePercentage+=pixel[i].a;
      }
      scratchCompleted = 1.0f - ((hidePercentage / (255L * data.Length / this.alphaCheckPrecision)));
   }

   void scratchInterpolated(Vector2 position)
   {
      // start if mouse was clicked for 1'st time
      if(Input.GetMouseButtonDown(0))
         oldPosition = position;
      
      int cycle = 0;
      Vector2 currentPos = oldPosition;
      Vector2 dir = (position-currentPos).normalized;
      
      float disA = Vector2.Distance(currentPos, position);

      // With the default of 100, a 150-pixel jump erases only at the endpoint. A 40-pixel jump is
      // filled in 1-pixel steps until within 2 pixels of the target.
      if(disA > maxCycleByInterpolation )
      {
         oldPosition = position;
      }
      else
      {
         while(Vector2.Distance(currentPos, position) > 2)
         {
            oldPosition = position;
            this.scratchPoint(currentPos); // Scatch here
            currentPos += dir;
   
            cycle++;
            if(cycle > maxCycleByInterpolation)
               break;
         }
      }
      this.scratchPoint(position);
   }

   /// <summary>
   /// Centers a brushSize square on position and clips it to the texture. With brushSize 30 on a
   /// 200×200 texture, position (5,50) writes a 20×30 block at (0,35), and (195,50) writes a 20×30
   /// block at (180,35).
   /// </summary>
   public void scratchPoint(Vector2 position)
   {
      Vector2 workingPosition = position - new Vector2(brushSize/2, brushSize/2);
      Vector2 overflow = new Vector2(workingPosition.x + brushSize - this.tex.width, workingPosition.y + brushSize - this.tex.height);
      workingPosition = new Vector2(Mathf.Clamp(workingPosition.x,0,workingPosition.x),Mathf.Clamp(workingPosition.y,0,workingPosition.y));
      Vector2 workingSize = new Vector2(Mathf.Clamp(brushSize,0,brushSize-overflow.x), Mathf.Clamp(brushSize,0,brushSize-overflow.y));
      if(workingPosition.x <= 0)
      {
         workingSize.x = position.x + brushSize/2;
      }
      if(workingPosition.y <= 0)
      {
         workingSize.y = position.y + brushSize/2;
      }
      this.tex.SetPixels((int)workingPosition.x, (int)workingPosition.y, (int)workingSize.x, (int)workingSize.y, this.brush); 
   }
   
   public void scratch(Vector2 position)
   {
      if(interpolateMovement)
         this.scratchInterpolated(position);
       else
         this.scratchPoint(position);
   }
  
   /// <summary>
   /// Truncates x and y to whole pixels and drops z.
   /// </summary>
   public void scratch(Vector3 position)
   {
      this.scratch(new Vector2((int)position.x,(int)position.y));
   }
}
