using UnityEngine;

public class TestCharCtrl : MonoBehaviour {

    CharacterController m_csCharacterCtrl;

    // Use this for initialization
    void Start () {
        m_csCharacterCtrl = GetComponent<CharacterController>();
    }
	
	// Update is called once per frame
	void Update () {
        // SimpleMove takes speed in units per second and applies gravity on its own.
        m_csCharacterCtrl.SimpleMove(Vector3.right * 0.001f);
	}
}
