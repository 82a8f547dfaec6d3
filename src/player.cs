/*
 * Runs a platform-hopping character. Holding a stationary touch while grounded builds jump power,
 * and letting go launches the body up and forward. Each landing on a "Ground" object spawns the
 * next platform a random distance further along Z, moves the camera by that same distance and
 * raises the score. Touching "die" reloads the scene. Start also writes the starting position to a
 * text file under the data folder.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    void Awake()
    {
        // Awake runs before Start, so the position written to the file is always this object's,
        // whatever the inspector held.
        Start_Player = this.gameObject;
    }
    private float MinjumpPressure = 3f;

    public float MaxjumpPressure = 10f;
  
    private float Z;
    public GameObject Clone_all;
    
     private bool OnGround;
    private float jumpPressure;
    public GameObject Start_Player;
   
    private GameObject newcube;
    private Rigidbody rbody;
    private Animator animator;
    public Text score;
    private int increase = 0;

    // Use this for initialization
    void Start ()      
    {
        OnGround = true;  
        rbody = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        score.text = "0";
        string position = Start_Player.transform.position.ToString();
        string path = Application.dataPath +  "/Resources/Mytext.txt";//創建文本路徑
        FileStream writer = File.Create(path);                         //創建一個寫入對象writer等於得到文檔的控制權限
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(position);   //編碼實例化                                 
        writer.Write(bytes, 0, bytes.Length);                          //將字符串轉化成字節類型，然後將bytes裡面的值寫到文檔中去
        writer.Close();                                                //關閉文檔
        writer.Dispose();                                              //對象資源釋放
    }    
    void Update()           
    {
        if (OnGround)         
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary)         
            {
                if (jumpPressure < MaxjumpPressure)    
                {
                    // Power grows by 10 per second of holding, so half a second gives 5, until
                    // MaxjumpPressure caps it.
                    jumpPressure += Time.deltaTime * 10;
                }
                else       
                {
                    jumpPressure = MaxjumpPressure;      
                }
                animator.SetFloat("IsPressure", jumpPressure);             
            }
            else           
            {
                // Any frame without a stationary first touch counts as a release, including a
                // touch that is moving.
                if (jumpPressure > 0)      
                {
                    // The minimum of 3 is added, so a hold worth 5 gives a forward speed of 8.
                    // AddForce is applied at the next physics step, so setting velocity afterwards
                    // does not cancel the upward push.
                    jumpPressure += MinjumpPressure;          
                    rbody.AddForce(Vector3.up * 500);  
                    rbody.velocity = new Vector3(0, 0,jumpPressure);  
                    jumpPressure = 0;        
                    OnGround = false;     
                }
                animator.SetFloat("IsPressure", 0f);         
                animator.SetBool("OnGround", OnGround);     
            }
        }
    }
    private void creatbox(Vector3 trans)   
    {
        // The int overload of Random.Range excludes its maximum, so Z is a whole number from 10 to
        // 19. It is stored so that UpdateCamera shifts by the same amount.
        Z = UnityEngine.Random.Range(10, 20);
        Vector3 a = new Vector3(0, 0, Z);
        newcube = Instantiate(Clone_all, trans + a, Clone_all.transform.rotation);
        newcube.name = "Ground";

    }
    private void OnCollisionEnter(Collision other)      
    {
        if (other.gameObject.tag == "Ground")
        {
            OnGround = true;    
            // The new platform is placed relative to the platform just landed on, not to the
            // player.
            creatbox(other.transform.position);
            UpdateCamera();
            increase++;
            score.text = increase.ToString();
            // Compares against the platform landed on, so landing within 12 of its centre adds 2
            // bonus points, 3 in total.
            float distance = Vector3.Distance(this.gameObject.transform.position, other.transform.position);
            if (distance < 12)
            {
                increase = increase + 2;
                score.text = increase.ToString();
            }
        }
        if (other.gameObject.tag == "die")
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
           Application.LoadLevel("scenes01");
        }
    }
    public void UpdateCamera()
    {
        // Adds only the last gap, so the camera keeps its offset from the newest platform.
        Camera.main.transform.position += new Vector3(0, 0, Z);
    }

}
