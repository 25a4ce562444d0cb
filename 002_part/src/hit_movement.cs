/*
 * Moves a ball once it is struck and reports where it lands. ForcedHit, or Hit with a random
 * force, turns on gravity, pushes the rigidbody and predicts a foul from the launch angle, and
 * FixedUpdate then spins the ball. The crashed flag gates each handler, so only the first
 * qualifying collision or trigger reports a result. Results go through SendMessage to the camera
 * picked by InitPlayerMode or InitPIPMode, so one of those must run before a hit. DestroyBall
 * tells that camera, releases any shadow and destroys the ball.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class hit_movement : MonoBehaviour
{
    public bool crashed;
    public bool isHit;
    public bool isPIP;
    private bool isFoulForecast;
    private Vector3 rotateWeight;
    private GameObject mainCameraObj;
    private Vector3 force;

    public hit_movement()
    {
        // Starting crashed keeps FixedUpdate, OnCollisionEnter and OnTriggerEnter idle until
        // ForcedHit clears it.
        crashed = true;
    }

    public virtual void InitPlayerMode()
    {
        this.mainCameraObj = GameObject.FindWithTag("MainCamera");
        this.crashed = true;
        this.isPIP = false;
    }

    public virtual void InitPIPMode()
    {
        this.mainCameraObj = GameObject.FindWithTag("PIPCamera");
        this.crashed = true;
        this.isPIP = true;
    }

    public virtual void Hit()
    {
        // Integer Random.Range excludes its upper bound; the three values become the x, y and z
        // force.
        int num1 = UnityEngine.Random.Range(-150000, 150000);
        int num2 = UnityEngine.Random.Range(-10000, 150000);
        int num3 = UnityEngine.Random.Range(-10000, -250000);
        this.ForcedHit(new Vector3((float)num1, (float)num2, (float)num3));
    }

    // ForcedHit亦與hit類似 都是向某方向飛出  但就比hit少了隨機性
    public virtual void ForcedHit(Vector3 v)
    {
        // The force is kept so OnCollisionEnter can pass its z value to OnBoomHomerun.
        this.force = v;
        this.ClearPitchedEffects();
        // The ball is moved to x=0, z=0 at its current height. The foul forecast below fires once
        // |x| exceeds |z|: x=100000, z=-80000 gives 56.25. A zero z gives infinity or NaN, and
        // both also set the forecast.
        this.transform.position = new Vector3(0.0f, this.transform.position.y, 0.0f);
        // 依據棒球的速度判斷接下來的出球角度 
        float num1 = 45f * (Mathf.Abs(v.x) / Mathf.Abs(v.z));
        // 如果棒球出球角度太過離譜 則判定為界外球
        if (!(num1 <= 45f))
            this.isFoulForecast = true;
        // 球被擊中 會向反方向噴出 crashed用來表示撞擊停止
        this.crashed = false;
        // 調整球的移動速度
        float num2 = 1.3f;
        // Physics.gravity is global, so this sets y gravity to -1500*1.3*1.2 = -2340 for every
        // rigidbody.
        Rigidbody component = (Rigidbody)this.GetComponent(typeof(Rigidbody));
        // 選擇重力使用
        component.useGravity = true;
        // 在模擬裡的重要性 調整重力
        Physics.gravity = new Vector3(0.0f, -1500f * (num2 * 1.2f), 0.0f);
        // 受擊於棒球的球速 被擊中產生速度向量
        v = v * num2;
        component.AddForce(v.x, v.y, v.z);
        // Tells the camera which ball to follow.
        this.mainCameraObj.SendMessage("SetBallObj", this.gameObject);
        // 受到棒球擊中時反方向噴出的亂數偏移
        this.rotateWeight = new Vector3((float)UnityEngine.Random.Range(800, 1500), (float)UnityEngine.Random.Range(800, 1500), (float)UnityEngine.Random.Range(800, 1500));
        ParticleEmitter particleEmitter;
        // Particles start only when the scaled force points toward negative z.
        if ((double)v.z < 0.0)
        {
            particleEmitter = (ParticleEmitter)this.GetComponentInChildren(typeof(ParticleEmitter));
            particleEmitter.emit = true;
        }
        this.isHit = true;
    }

    public virtual void ClearPitchedEffects()
    {
        // The absolute path finds the effect only while the ball is a root object, and
        // DestroyImmediate removes it at once.
        GameObject gameObject = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition("/", ((UnityEngine.Object)this.gameObject).name), "/MagicBallEffect"));
        if (!((UnityEngine.Object)gameObject != (UnityEngine.Object)null))
            return;
        UnityEngine.Object.DestroyImmediate((UnityEngine.Object)gameObject);
    }

    public virtual void FixedUpdate()
    {
        if (this.crashed)
            return;
        // 設定旋轉矩陣
        this.transform.Rotate(this.rotateWeight * Time.deltaTime * 2f);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (this.crashed)
            return;

        // 碰撞完界限偵測
        this.crashed = true;
        // This is the angle from +x to the full position, height included, from 0 to 180. Fair
        // needs 45 to 135 with z not positive: (10,0,-10) gives exactly 45, which is fair.
        float num1 = Vector3.Angle(this.gameObject.transform.position, new Vector3(1f, 0.0f, 0.0f));
        // 判定為fair or foul
        bool flag = false;
        string name = ((UnityEngine.Object)collision.gameObject).name;
        // 如果沒有根據 兩種撞擊限制做調整 則判定為界外球
        if ((double)num1 < 45.0 || (double)num1 > 135.0 || this.transform.position.z > 0.0f)
            flag = true;
        string tag = collision.gameObject.tag;
        int num2;
        // With any tag other than homerun, out or hit, the method returns with crashed already set
        // and does not schedule DestroyBall.
        if (!(tag == "homerun") && !(tag == "out"))
        {
            if (!(tag == "hit"))
                return;
            if (!flag)
            {
                this.mainCameraObj.SendMessage("OnResult", (object)"hit");
            }
            else
            {
                this.mainCameraObj.SendMessage("OnResult", (object)"foul");
            }
        }
        else
        {
            if (!flag)
            {
                // The direction bucket is 0 below 75, 1 up to 105 and 2 above: 90 gives 1.
                if ((double)num1 < 75.0)
                    num2 = 0;
                else if ((double)num1 < 105.0)
                    num2 = 1;
                else
                    num2 = 2;
                this.mainCameraObj.SendMessage("OnHomerunDir", (object)num2);
                // A collider whose name contains "crash" also sends the stored force z.
                if (name.IndexOf("crash") >= 0)
                {
                    this.mainCameraObj.SendMessage("OnBoomHomerun", (object)this.force.z);
                }

                this.mainCameraObj.SendMessage("OnResult", (object)"homerun");
            }
            else
            {
                this.mainCameraObj.SendMessage("OnResult", (object)"foul");
            }

            this.gameObject.active = false;
            this.renderer.enabled = false;
        }
        this.Invoke("DestroyBall", 1f);
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        // Only triggers tagged outside count, and only while in flight.
        if (this.crashed || !(collider.tag == "outside"))
            return;
        if (this.isFoulForecast)
        {
            if ((UnityEngine.Object)GameObject.Find("Story") != (UnityEngine.Object)null && ((story_teller)GameObject.Find("Story").GetComponent(typeof(story_teller))).GetCurScene() == "SCENE_02_05_02")
                return;
            this.crashed = true;
            this.mainCameraObj.SendMessage("OnResult", (object)"foul");
            this.Invoke("DestroyBall", 1f);
        }
        else
        {
            // The ball stays in flight here, so a later collision can still report a result.
            this.mainCameraObj.SendMessage("OnOutParkHomerun");
        }
    }

    public virtual void HomerunProcess(float angle)
    {
    }

    /// <summary>
    /// After the first handled contact, the crashed guard turns repeat calls into no-ops.
    /// </summary>
    public virtual void OnCollisionStay(Collision collision) => this.OnCollisionEnter(collision);

    // 摧毀棒球
    public virtual void DestroyBall()
    {
        this.mainCameraObj.SendMessage("EndEvent", (object)this.gameObject);
        ball_shadow component = (ball_shadow)this.GetComponent(typeof(ball_shadow));
        if ((UnityEngine.Object)component != (UnityEngine.Object)null)
            component.ReleaseShadow();
        UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
    }

    public virtual void Main()
    {
    }
}
