using UnityEngine;
using System.Collections;

/// <summary>
/// The cue ball, beside its Rigidbody. GamePlay_UIController sets the shot's strength (cuestr) and
/// the cue's swing (cueTransfromX) while the shoot button is held, and hides the cue on release.
/// </summary>
public class WhiteBall : MonoBehaviour
{
    public int cuestr;
    public float cueTransfromX;
    private GameObject _cue;
    private Rigidbody _rigidbody;
    private Vector3 _cueRestPosition;
    /// <summary>From the ball to the cue where it rests; the shot runs the other way.</summary>
    private Vector3 _cueOffset;
    private bool isShot;
    // Use this for initialization
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _cue = GameObject.FindGameObjectWithTag("Cue");
        _cueRestPosition = _cue.transform.position;
    }

    /// <summary>
    /// Readies a shot along the line from the cue, where it rests, to the ball.
    /// </summary>
    public void Force()
    {
        _cueOffset = _cueRestPosition - transform.position;
    }

    public void FixedUpdateShoot()
    {
        _rigidbody.AddForce(_cueOffset.normalized * -cuestr);
        isShot = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isShot && _rigidbody.IsSleeping())
        {
            // Once the ball rests the cue comes back behind it, as far from it as before the shot.
            isShot = false;
            _cueRestPosition = transform.position + _cueOffset;
            _cue.GetComponent<MeshRenderer>().enabled = true;
        }
        // A negative cueTransfromX draws the cue back from the ball.
        _cue.transform.position = _cueRestPosition - _cueOffset.normalized * cueTransfromX;
    }
}
