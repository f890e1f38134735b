/*
 * Runs the store screen. It shows the diamond balance, previews a skin when a skin button is
 * pressed, buys and selects skins, unlocks and adjusts the jump-force slider, and returns to the
 * menu. Ownership is stored in PlayerPrefs under each skin name; the balance, jump force, slider
 * unlock and selected skin use fixed keys. OnButtonClick must run first, because buying and
 * selecting act on the skin it last chose.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour {

    public Text diamondText, jumpforceText;

    public GameObject BuyBtn, SelectBtn;
    public PlayerStore playerStore;
    public GameObject lockSliderGameObject;
    public GameObject preloadObject;
    public Slider jumpforceSlider;

    public string[] listSkinName;
    public int[] priceList;

    private string skinName;
    private int skinPrice,totalDiamond;
    /// <summary>
    /// prevSkinNo starts at -1 so that the first press always counts as a change; button number 43
    /// maps to the DefaultSkin prefab.
    /// </summary>
    private int prevSkinNo = -1, DefaultSkinNo = 43;
    private float playerJumpforce = 5.5f;
    void Start() {
        totalDiamond = PlayerPrefs.GetInt("Diamond", 0);
        playerJumpforce = PlayerPrefs.GetFloat("Jumpforce", 5.5f);
        diamondText.text = totalDiamond.ToString();
        if (PlayerPrefs.GetInt("IsBoughtJF", 0) == 1) {
            lockSliderGameObject.SetActive(false);
            // When the slider has been bought, the saved force is shown on the slider and label
            // and applied to the preview.
            jumpforceSlider.value = PlayerPrefs.GetFloat("Jumpforce", 5.5f);
            AdjustPlayerJumpforce(jumpforceSlider.value);
        }
        // A saved 0 is treated as unset and replaced by the 5.5 default.
        if (playerJumpforce == 0)
            playerJumpforce = 5.5f;
    }


    public void OnButtonClick(int skinNo) {
        if (skinNo != DefaultSkinNo)
            skinName = "SKIN" + listSkinName[skinNo];
        else
            skinName = "DefaultSkin";
        // Pressing the same button again does nothing, so the preview is not reloaded.
        if (prevSkinNo != skinNo) {
            prevSkinNo = skinNo;
            skinPrice = priceList[skinNo];

            // A per-skin flag of 1 means the skin is owned, so Select is offered instead of Buy.
            if (PlayerPrefs.GetInt(skinName,0) == 1) {
                SelectBtn.SetActive(true);
                BuyBtn.SetActive(false);
            } else {
                SelectBtn.SetActive(false);
                BuyBtn.SetActive(true);
            }
            playerStore.SetSkin(skinName);
        }
    }

    public void BuyButtonClick() {
        // An equal balance is enough: a price of 50 with 50 diamonds leaves 0.
        if (skinPrice <= totalDiamond) {
            totalDiamond -= skinPrice;
            BuyBtn.SetActive(false);
            SelectBtn.SetActive(true);
            diamondText.text = totalDiamond.ToString();
            PlayerPrefs.SetInt("Diamond",totalDiamond);
            PlayerPrefs.SetInt(skinName, 1);
            PlayerPrefs.Save();
        }
    }

    public void SelectButtonClick() {

        // This is the key that PlayerMovement and PlayerStore read to load the skin at startup.
        PlayerPrefs.SetString("playerskinSelected", skinName);
        PlayerPrefs.Save();
        SelectBtn.SetActive(false);
    }

    public void UnloadButtonClick(int priceUnlock) {
        // If the price is above the balance, nothing happens.
        if (priceUnlock <= totalDiamond) {
            totalDiamond -= priceUnlock;
            lockSliderGameObject.SetActive(false);
            diamondText.text = totalDiamond.ToString();
            PlayerPrefs.SetInt("Diamond", totalDiamond);
            PlayerPrefs.SetInt("IsBoughtJF", 1);
            PlayerPrefs.Save();
        }
    }
    public void AdjustPlayerJumpforce(float jumpforce) {
        // Rounded to two decimals, so a slider value of 6.4271 becomes 6.43, which is also the
        // value shown and later saved.
        playerJumpforce = (float)Math.Round(jumpforce, 2);
        playerStore.SetJumpforce(playerJumpforce);
        jumpforceText.text = playerJumpforce.ToString();
    }

    public void OnExitSettings() {
        // The jump force is written to PlayerPrefs only here, not on each slider change.
        PlayerPrefs.SetFloat("Jumpforce", playerJumpforce);
        PlayerPrefs.Save();
        StartCoroutine(SyncMainMenu());
    }
    IEnumerator SyncMainMenu() {
        // The preload object is shown once loading has started, and the loop then waits for the
        // scene load to finish.
        AsyncOperation syncMenu = SceneManager.LoadSceneAsync("MenuScenes");
        preloadObject.SetActive(true);
        while (!syncMenu.isDone) {
            yield return null;
        }
    }
}
