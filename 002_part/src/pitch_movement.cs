/*
 * Moves a pitched ball along a Bezier curve built from a pitch's control points, either in the
 * player view or in a picture-in-picture view. InitPlayerMode or InitPIPMode sets the camera
 * fields first. StartPitch then builds the curve, places the ball and finds the strike-zone
 * crossing point. Update advances the ball each frame by elapsed time over pitchSpeed. When the
 * ball first reaches strikeZ it reports its position and pitch info once. If it reaches the
 * curve's end, it is destroyed and a strike result is sent.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class pitch_movement : MonoBehaviour
{
    public bool isMoving;
    private float strikeZ;
    private float strikeWt;
    private Vector3 strikePos;
    private float startTime;
    private Vector3[] thisMovement;
    private float pitchSpeed;
    private bool isBallPosSended;
    private bool isBallInfoSended;
    private Vector3 lastPos;
    private Vector3 rotateWeight;
    private Pitching thisPitchData;
    private GameObject mainCameraObj;
    private gui_strikezone scStrikezone;
    private bool isPIP;
    /// <summary>
    /// Vertical offset for the PIP view; InitPIPMode replaces this default with the PIP object's
    /// height.
    /// </summary>
    private int pipY = 100000;

    public virtual void InitPlayerMode()
    {
        mainCameraObj = GameObject.FindWithTag("MainCamera");
        scStrikezone = (gui_strikezone) mainCameraObj.GetComponent(typeof (gui_strikezone));
    }

    public virtual void InitPIPMode()
    {
        mainCameraObj = GameObject.FindWithTag("PIPCamera");
        isPIP = true;
        var gameObject = GameObject.Find("PIP");
        pipY = (int) gameObject.transform.position.y;
    }

    public virtual void Update()
    {
        if (isMoving)
        {
            // Fraction of the flight completed: pitchSpeed is the flight time in seconds, so 0.25
            // s elapsed with pitchSpeed 0.5 gives wt 0.5.
            var wt = (Time.time - startTime)/pitchSpeed;
            var ret = Bezier(thisMovement, thisMovement.Length - 1, wt);
            if (!(wt < 1))
            {
                isMoving = false;
                SendMessage("DestroyBall");
                mainCameraObj.SendMessage("ShakeCamera", 0.5f);
                mainCameraObj.SendMessage("OnResult", "strike");
            }
            else
            {
                // Bezier works in unshifted space, so the PIP offset is added again on every
                // frame.
                if (isPIP) ret.y += pipY;
                transform.position = ret;
                // The first frame at or past strikeZ triggers both reports; the sent flags stop
                // repeats.
                if (!isBallPosSended && !(ret.z < strikeZ))
                {
                    SendBallPos();
                    SendBallInfo();
                }

                lastPos = ret;
                // The auto-target only gets updates while the ball is still short of strikeZ, and
                // never in PIP mode.
                if (!isPIP && scStrikezone.isAutoTarget && !(ret.z >= strikeZ))
                    scStrikezone.SetBallPosForAutoTarget(strikePos, strikeWt, wt);
            }

            transform.Rotate(rotateWeight*Time.deltaTime*2);
        }
    }

    public virtual void SendBallPos()
    {
        // Reports at most once per pitch, and only while the ball is in flight.
        if (isBallPosSended || !isMoving) return;
        isBallPosSended = true;
        var ballPosParam = new BallPosParam();
        ballPosParam.ballPos = GetStrikeBallPos();
        ballPosParam.pitchData = thisPitchData;
        if (isPIP)
            mainCameraObj.SendMessage("SetBallPos", ballPosParam);
        else
            scStrikezone.StartCoroutine_Auto(scStrikezone.SetBallPos(ballPosParam));
    }

    public virtual Vector3 GetStrikeBallPos()
    {
        var result = new Vector3();
        // Samples the curve from wt 0.6 in steps of 0.03 until z reaches strikeZ, keeping that wt
        // in strikeWt. If strikeZ is never reached, the last sample (near wt 0.99) is returned and
        // strikeWt is left unchanged.
        for (var wt = 0.6f; wt < 1; wt += 0.03f)
        {
            result = Bezier(thisMovement, thisMovement.Length - 1, wt);
            if (!(result.z < strikeZ))
            {
                strikeWt = wt;
                break;
            }
        }

        return result;
    }

    public virtual void SendBallInfo()
    {
        if (isBallInfoSended || RuntimeServices.EqualityOperator(thisPitchData, null) || !isMoving) return;
        // The expression reduces to 118.5/pitchSpeed, so pitchSpeed 1.5 shows "79 mph".
        mainCameraObj.SendMessage("SetBallSpeed",
            (int) ((1 - (1 - 1.2f/pitchSpeed)/1)*158/1.6f) + " mph");
        mainCameraObj.SendMessage("SetBallType", thisPitchData.name);
        mainCameraObj.SendMessage("ShowBallInfo", thisPitchData.name);
        isBallInfoSended = true;
    }

    public virtual void RewindMovingTime(float t)
    {
        if (thisMovement == null)
            print("isMoving:" + isMoving + ", startTime:" + startTime + ", Time:" + Time.time + ", wt:" +
                  (Time.time - startTime)/pitchSpeed + ", isBallPosSended:" + isBallPosSended);
        else
        {
            // Adding t to startTime shortens the elapsed time, moving the ball back t seconds
            // along its path.
            startTime += t;
            var wt = (Time.time - startTime)/pitchSpeed;
            lastPos = Bezier(thisMovement, thisMovement.Length - 1, wt);
        }
    }

    public virtual Vector3 GetFuturePos(float t)
    {
        var wt = (Time.time - startTime + t)/pitchSpeed;
        // Past the end of the flight, a far point at z 5000 is returned instead of a curve point.
        return wt < 1 ? Bezier(thisMovement, thisMovement.Length - 1, wt) : new Vector3(0, 0, 5000);
    }

    public virtual float DistanceToWeight(float beginPos, float endPos, float pos)
    {
        // A negative beginPos shifts all three values by the same amount, leaving the ratio
        // unchanged. For example, begin -2, end 8, pos 3 becomes 0, 10, 5, giving 0.5.
        if (!(beginPos >= 0))
        {
            endPos += Mathf.Abs(beginPos);
            pos += Mathf.Abs(beginPos);
            beginPos = 0;
        }

        return (pos - beginPos)/(endPos - beginPos);
    }

    public virtual void StartPitch(Pitching pitchData, float speed, int x, int y)
    {
        startTime = Time.time;
        isMoving = true;
        isBallPosSended = false;
        isBallInfoSended = false;
        pitchSpeed = speed;
        thisPitchData = pitchData;
        var beginPos = pitchData.curvs[0];
        var endPos = pitchData.curvs[pitchData.curvs.Length - 1];
        endPos.x += x;
        endPos.y += y;
        thisMovement = new Vector3[pitchData.curvs.Length];
        thisMovement[0] = beginPos;
        thisMovement[pitchData.curvs.Length - 1] = endPos;
        var diff = new Vector3(endPos.x - beginPos.x, endPos.y - beginPos.y, Mathf.Abs(beginPos.z - endPos.z));

        for (var i1 = 0; i1 < thisMovement.Length; i1++)
            if (i1 != 0 && i1 != thisMovement.Length - 1)
            {
                // The control point's z places it along the straight start-to-end line, and its x
                // and y are then added as sideways bends. For example, begin z -10 and end z 10
                // give diff.z 20, so control z 0 gives offset 0.5 and a base point at z 0.
                var offset = Mathf.Abs(beginPos.z + pitchData.curvs[i1].z)/diff.z;
                thisMovement[i1] = new Vector3(beginPos.x + diff.x*offset, beginPos.y + diff.y*offset,
                    beginPos.z + diff.z*offset);
                thisMovement[i1].x += pitchData.curvs[i1].x;
                thisMovement[i1].y += pitchData.curvs[i1].y;
            }

        // The ball is placed at the start and then raised by pipY.
        transform.position = beginPos;
        var y2 = transform.position.y + pipY;
        var pos = transform.position;
        pos.y = y2;
        transform.position = pos;
        lastPos = beginPos;
        rotateWeight = new Vector3(UnityEngine.Random.Range(800, 1500), UnityEngine.Random.Range(800, 1500),
            UnityEngine.Random.Range(800, 1500));
        // This needs thisMovement to be fully built, so it must stay last.
        strikePos = GetStrikeBallPos();
    }

    public virtual void Hit()
    {
        // Info is sent before isMoving is cleared because SendBallInfo does nothing once the ball
        // has stopped.
        SendBallInfo();
        isMoving = false;
    }

    public virtual void ClearPitchMoving()
    {
        isMoving = false;
    }

    public virtual void ForcedHit()
    {
        Hit();
    }

    /// <summary>
    /// Sums each point weighted by C(n,k)·mu^k·(1-mu)^(n-k), where n is the point count minus one.
    /// munk starts at (1-mu)^n and is divided by (1-mu) on each step. The inner loop multiplies by
    /// n! while dividing by k! and (n-k)!. For n=2 and mu=0.5, the weights are 0.25, 0.5 and 0.25.
    /// </summary>
    public virtual Vector3 Bezier(Vector3[] p, int n, float mu)
    {
        var k = 0;
        var nn = 0;
        var kn = 0;
        var nkn = 0;
        var blend = 0f;
        float muk = 1, munk;
        var result = new Vector3(0, 0, 0);
        munk = Mathf.Pow(1 - mu, UnityBuiltins.parseFloat(n));

        for (k = 0; k <= n; k++)
        {
            nn = n;
            kn = k;
            nkn = n - k;
            blend = muk*munk;
            muk *= mu;
            munk /= 1 - mu;

            while (nn >= 1)
            {
                blend *= nn;
                nn--;

                if (kn > 1)
                {
                    blend /= UnityBuiltins.parseFloat(kn);
                    kn--;
                }

                if (nkn > 1)
                {
                    blend /= UnityBuiltins.parseFloat(nkn);
                    nkn--;
                }
            }

            result.x += p[k].x*blend;
            result.y += p[k].y*blend;
            result.z += p[k].z*blend;
        }

        return result;
    }
}
