/*
 * Serves the fire skill as a resizable trigger box. SetFireSize stretches the box and its
 * particles. TriggerCheckStart opens the collider for one physics step while OnTriggerEnter
 * records each collider once, and GetZombies then hands back what was caught.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBox : Singleton<FireBox> {
    public BoxCollider collider;

    private List<Collider> colList;

    public ParticleSystem[] particleArr;
    private float[] sizeArr;

    void Awake() {
        colList = new List<Collider>();
    }

    public void SetFireSize(float size) {
        this.transform.localScale = new Vector3(size, 3f, 640f);

        // Base particle sizes are cached on the first call only, so every call scales from those
        // bases instead of compounding: size 1.4 always gives 1.4 times the original.
        if (sizeArr == null) {
            sizeArr = new float[particleArr.Length];

            for (int i = 0; i < particleArr.Length; i++) {
                sizeArr[i] = particleArr[i].startSize;
            }
        }

        for (int i = 0; i < particleArr.Length; i++) {
            particleArr[i].startSize = sizeArr[i] * size;
        }
    }

    /// <summary>
    /// Enabled until the next physics step so OnTriggerEnter can fill the list. Callers must wait
    /// for this before calling GetZombies.
    /// </summary>
    public IEnumerator TriggerCheckStart() {
        colList.Clear();
        collider.enabled = true;
        yield return new WaitForFixedUpdate();
        collider.enabled = false;
    }

	public List<Collider> GetZombies() {
		// Returns the list itself, which the next TriggerCheckStart clears, so read it before
		// sampling again.
		return colList;
    }

    void OnTriggerEnter(Collider col) {
        if (!colList.Contains(col)) {
            colList.Add(col);
        }
    }
}
