/*
 * Zooms the main camera in and shows an item menu while the player is inside this trigger, and
 * reverses both on exit. PickOjects records a menu choice on the PlayerMovement found in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Table : MonoBehaviour
{
    Camera cam;
    public enum Objects { screw, ranch, oil, sprayGun }
    public Objects objects;
    public GameObject objectUI;
    PlayerMovement player;

    private void Awake()
    {
        player = FindObjectOfType<PlayerMovement>();
    }

    void Start()
    {
        cam = Camera.main;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Stopping the running zoom first keeps an enter and an exit from both writing
            // fieldOfView at the same time.
            StopAllCoroutines();
            StartCoroutine(TableEnterExit(true));
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StopAllCoroutines();
            StartCoroutine(TableEnterExit(false));
        }
    }

    IEnumerator TableEnterExit(bool ent)
    {
        if (ent)
        {

            objectUI.SetActive(true);
            // The zoom takes 26 steps from 45 down to 20, and each step waits 0.01 s but never
            // less than one frame.
            for (int i = 45; i >= 20; i--)
            {
                yield return new WaitForSeconds(0.01f);
                cam.fieldOfView = i;
            }
        }
        else
        {

            objectUI.SetActive(false);
            for (int i = 24; i <= 45; i++)
            {
                yield return new WaitForSeconds(0.01f);
                cam.fieldOfView = i;
            }
        }
    }

    public void PickOjects(int index)
    {
        player.hasObject = index;
        // Indexes 0 to 3 map to screw through sprayGun.
        objects = (Objects)index;
        //show in hand 
        player.ObjectToHand(index);
        Debug.Log("Has Picked " + objects);
    }
}
