/*
 * Declares two callbacks: one after items are set up and one to update a GameObject given an int.
 */
using UnityEngine;

public interface IInfiniteScrollSetup {
    void OnPostSetupItems();
    void OnUpdateItem(int itemCount, GameObject obj);
}
