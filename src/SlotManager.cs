/*
 * Builds a paged list of save slots: Initialize stores the save data and an optional click
 * callback, then UpdatePage destroys the shown slot objects and instantiates one prefab per save
 * on the current page. GoToPage switches page, and UpdateSlot refreshes one slot that is already
 * built.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SlotManager : MonoBehaviour
{
    public GameObject slotPrefab;
    public Transform slotParent;
    public int slotsPerPage = 8;

    private List<SlotData> allSlotsData;
    private int currentPage = 0;

    private Action<int> onSlotClicked;  // Guardamos la función

    public void Initialize(List<SlotData> slotsData, Action<int> onSlotClicked)
    {
        allSlotsData = slotsData;
        this.onSlotClicked = onSlotClicked;
        UpdatePage();
    }
    public void Initialize(List<SlotData> slotsData)
    {
        allSlotsData = slotsData;
        UpdatePage();
    }

    public void UpdateSlot(int slotIndex, SlotData data)
    {
        // Maps a global save index to a child on the shown page, so index 10 with 8 per page is
        // child 2.
        int localIndex = slotIndex % slotsPerPage;
        Transform slotTransform = slotParent.GetChild(localIndex);
        Slot slot = slotTransform.GetComponent<Slot>();
        slot.Setup(data);
        Debug.Log($"[SlotManager.UpdateSlot] Slot {slotIndex} actualizado visualmente.");
    }

    public void UpdatePage()
    {
        foreach (Transform child in slotParent)
        {
            Destroy(child.gameObject);
        }

        int startIndex = currentPage * slotsPerPage;
        // Clamps the last page to the data, so page 1 with 11 saves shows indices 8 to 10.
        int endIndex = Mathf.Min(startIndex + slotsPerPage, allSlotsData.Count);

        for (int i = startIndex; i < endIndex; i++)
        {
            GameObject newSlot = Instantiate(slotPrefab, slotParent);
            newSlot.GetComponent<Slot>().Setup(allSlotsData[i]);
            newSlot.GetComponent<Slot>().AssignIndex(i, onSlotClicked);  // Paso el callback
        }
    }

    public void GoToPage(int pageIndex)
    {
        currentPage = pageIndex;
        UpdatePage();
    }
}
