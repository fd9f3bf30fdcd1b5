/*
 * Lets a touch drag one puzzle piece across a board, in the X-Y plane or the Y-Z plane depending
 * on which flag is set. ClickedOnMeWithPoint anchors a drag. Update then maps the single touch to
 * a world point at the piece's distance from the camera, eases the first moves, and moves the
 * piece by the finger's travel. Each move is tested against a radius of 0.325 around Tavla and
 * against the other pieces and goals. A move that cannot be settled falls back to the last
 * accepted position, and lifting the finger ends the drag.
 */
using UnityEngine;

public class Filler_MoverSpelare : MonoBehaviour
{
    private bool listen, firstTouch, firstHit;
        /// <summary>
        /// offset1 and offset2 hold the gap between the anchor point and the first touch sample, so
        /// the drag starts from zero displacement.
        /// </summary>
        private float oldX, oldY, oldZ, compensationDistance, offset1, offset2;
        private GameObject cam;
        public bool giveMeStartingPoint, xIsHorisont, zIsHorisont;
        /// <summary>
        /// lastOkPosition is the most recent position that passed both the board test and the
        /// neighbour test; rejected moves return here.
        /// </summary>
        private Vector3 firstDraggingPoint, startingPositionWhenHit, lastOkPosition;
        public GameObject Tavla;
        public float allowedDistanceFromObjet;
        public GameObject[] otherSpelare, goals;
        public int orderSprite;
        public GameObject spriteObject;
        public Sprite[] allSprites;
        /// <summary>
        /// Grows from 1 to just past 20 over the first moving frames of a drag, and the movement is
        /// scaled by this value over 20.
        /// </summary>
        private float slowerStartCounter;
        // Start is called before the first frame update
        void Start()
        {
            // The camera lookup runs 0.2 s after Start. Dragging measures from Camera.main, so
            // a drag begun before then works too.
            Invoke("soon", 0.2f);
            // orderSprite is one-based, so 1 shows allSprites[0] and 0 would fall outside the
            // array.
            spriteObject.GetComponent<SpriteRenderer>().sprite = allSprites[orderSprite-1];
        }
        public void soon()
            {
                cam = GameObject.FindGameObjectWithTag("MainCamera");
            }

        /// <summary>
        /// Checks the other pieces before the goals and returns the first one strictly closer than
        /// allowedDistanceFromObjet, or null if none is.
        /// </summary>
        public GameObject checkMyNeighbours()
            {
                foreach(GameObject spelare in otherSpelare)
                    {
                        float dist = (Vector3.Distance(transform.position, spelare.transform.position));
                        if(dist < allowedDistanceFromObjet)
                            {
                                return spelare;
                            }  
                    }
                foreach(GameObject goale in goals)
                    {
                        float dist = (Vector3.Distance(transform.position, goale.transform.position));
                        if(dist < allowedDistanceFromObjet)
                            {
                                return goale;
                            }  
                    }
                return null;
            }

        /// <summary>
        /// Same test as checkMyNeighbours, but it answers only whether any match exists.
        /// </summary>
        public bool checkClose()
            {
                foreach(GameObject spelare in otherSpelare)
                    {
                        float dist = (Vector3.Distance(transform.position, spelare.transform.position));
                        if(dist < allowedDistanceFromObjet)
                            {
                                return true;
                            }  
                    }
                foreach(GameObject goale in goals)
                    {
                        float dist = (Vector3.Distance(transform.position, goale.transform.position));
                        if(dist < allowedDistanceFromObjet)
                            {
                                return true;
                            }  
                    }
                return false;
            }
        // Update is called once per frame
        void Update()
        {
          if(listen)
            {
                // Only a single touch drives the drag. With no touch or several, nothing moves,
                // and the end of the drag is seen only while exactly one finger is down.
                if(Input.touchCount == 1)
                    {
                        compensationDistance = Vector3.Distance(Camera.main.transform.position, transform.position);
                        
                        var ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                        // A point on the touch ray as far from the camera as the piece is, so
                        // finger movement maps to world movement at about the piece's depth.
                        Vector3 point = ray.origin + (ray.direction * compensationDistance);

                        if(xIsHorisont)
                            {

                                // On the first frame the offsets absorb any gap between the anchor
                                // and this sample, so incX and incY start at zero and the piece
                                // does not jump.
                                if(firstHit)
                                    {
                                        offset1 = point.x-firstDraggingPoint.x;
                                        offset2 = point.y-firstDraggingPoint.y;
                                        firstHit = false;
                                    }

                                // Displacement is measured from the anchor, not from the last
                                // frame, so the piece follows the finger's total travel from
                                // startingPositionWhenHit.
                                float incX = point.x-firstDraggingPoint.x-offset1;
                                float incY = point.y-firstDraggingPoint.y-offset2;


                              if(firstTouch)
                                  {
                                     
                                // The whole displacement is scaled by slowerStartCounter/20: 1/20
                                // on the first moving frame, 5/20 on the fifth. After the counter
                                // passes 20 the scale stays at one. The ramp only advances on
                                // frames where incY is not exactly zero.
                                if(incY!=0)
                                    {
                                      incY/=(20/slowerStartCounter);
                                      incX/=(20/slowerStartCounter);
                                      slowerStartCounter+=1;
                                      if(slowerStartCounter>20)
                                          {
                                              firstTouch = false;
                                          }
                                    }
                                  }  

                                oldY = transform.position.y;
                                oldX = transform.position.x;

                                // The coordinate outside the drag plane, z here, keeps its current
                                // value.
                                transform.position = new Vector3(startingPositionWhenHit.x + incX, startingPositionWhenHit.y + incY, transform.position.z);
                                
                                // Neighbours are found at the new position before the board test,
                                // and when both tests fail the board branch handles it.
                                GameObject closeTo = checkMyNeighbours();

                                // Off the board, the piece is pulled back along the line from
                                // Tavla to the 0.325 boundary. With Tavla at the origin and the
                                // piece at (0.4, 0.3) at the same z, the distance is 0.5 and the
                                // direction (0.8, 0.6), which puts the piece at (0.26, 0.195). If
                                // that spot is too near a neighbour, the piece falls back to
                                // lastOkPosition.
                                if(Vector3.Distance(Tavla.transform.position, transform.position) > 0.325f)
                                    {
                                        Vector3 dir = Vector3.Normalize(transform.position-Tavla.transform.position);
                                        transform.position = new Vector3(Tavla.transform.position.x+dir.x*0.325f, Tavla.transform.position.y+dir.y*0.325f, transform.position.z);

                                        GameObject closeToME = checkMyNeighbours();
                                        if(closeToME != null)
                                            {
                                                transform.position = lastOkPosition;
                                            }
                                        else 
                                            {
                                                lastOkPosition = transform.position;
                                            }
                                    }
                                else if(closeTo != null)
                                    {
                                        // Too near another piece or goal: the piece is pushed out
                                        // along the line from that object to exactly
                                        // allowedDistanceFromObjet away, and it is kept there only
                                        // if that spot still lies on the board.
                                        Vector3 dir = Vector3.Normalize(transform.position-closeTo.transform.position);

                                        transform.position = new Vector3(closeTo.transform.position.x+dir.x* allowedDistanceFromObjet, closeTo.transform.position.y+dir.y* allowedDistanceFromObjet, transform.position.z);
                                        if(Vector3.Distance(Tavla.transform.position, transform.position) > 0.325f)
                                            {
                                                transform.position = lastOkPosition;    
                                            }
                                        else 
                                            {
                                                lastOkPosition = transform.position;
                                            }
                                    }
                                else 
                                    {
                                        lastOkPosition = transform.position;
                                    }
                            }
                        else if(zIsHorisont)
                            {
                                // Same steps as the X branch, in the Y-Z plane with x fixed; here
                                // offset1 belongs to y and offset2 to z.
                                if(firstHit)
                                    {
                                        offset1 = point.y-firstDraggingPoint.y;
                                        offset2 = point.z-firstDraggingPoint.z;
                                        firstHit = false;
                                    }

                                float incZ = point.z-firstDraggingPoint.z-offset2;
                                float incY = point.y-firstDraggingPoint.y-offset1;


                              if(firstTouch)
                                  {
                                     
                                if(incY!=0)
                                    {
                                      incY/=(20/slowerStartCounter);
                                      incZ/=(20/slowerStartCounter);
                                      slowerStartCounter+=1;
                                      if(slowerStartCounter>20)
                                          {
                                              firstTouch = false;
                                          }
                                    }
                                  }  

                                oldY = transform.position.y;
                                oldZ = transform.position.z;

                                transform.position = new Vector3(transform.position.x, startingPositionWhenHit.y + incY, startingPositionWhenHit.z + incZ);
                                
                                GameObject closeTo = checkMyNeighbours();

                                if(Vector3.Distance(Tavla.transform.position, transform.position) > 0.325f)
                                    {
                                        Vector3 dir = Vector3.Normalize(transform.position-Tavla.transform.position);
                                        transform.position = new Vector3(transform.position.x, Tavla.transform.position.y+dir.y*0.325f, Tavla.transform.position.z+dir.z*0.325f);

                                        GameObject closeToME = checkMyNeighbours();
                                        if(closeToME != null)
                                            {
                                                transform.position = lastOkPosition;
                                            }
                                        else 
                                            {
                                                lastOkPosition = transform.position;
                                            }
                                    }
                                else if(closeTo != null)
                                    {
                                        Vector3 dir = Vector3.Normalize(transform.position-closeTo.transform.position);

                                        transform.position = new Vector3(transform.position.x, closeTo.transform.position.y+dir.y* allowedDistanceFromObjet, closeTo.transform.position.z+dir.z* allowedDistanceFromObjet);
                                        if(Vector3.Distance(Tavla.transform.position, transform.position) > 0.325f)
                                            {
                                                transform.position = lastOkPosition;    
                                            }
                                        else 
                                            {
                                                lastOkPosition = transform.position;
                                            }
                                    }
                                else 
                                    {
                                        lastOkPosition = transform.position;
                                    }
                            }

                        // Lifting the finger stops the drag and rearms the easing, but
                        // slowerStartCounter is only reset by ClickedOnMeWithPoint.
                        if(Input.GetTouch(0).phase == TouchPhase.Ended)
                            {
                                listen = false;
                                firstTouch = true;
                            }
                    }
            }

        }

        /// <summary>
        /// Starts listening without a new anchor, so the drag reuses the anchor, start position and
        /// easing state left by the last ClickedOnMeWithPoint.
        /// </summary>
        public void ClickedOnMe()
            {
                listen = true;
            }

        /// <summary>
        /// startingPoint_ is the world point that each frame's touch point is measured against. The
        /// offsets are taken on the next frame, and the easing restarts at 1/20.
        /// </summary>
        public void ClickedOnMeWithPoint(Vector3 startingPoint_)
            {
                listen = true;

                firstDraggingPoint = startingPoint_;
                startingPositionWhenHit = transform.position;
                firstHit = true;
                firstTouch = true;
                slowerStartCounter = 1;
            }
}
