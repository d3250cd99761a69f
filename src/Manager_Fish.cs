/*
 * Controls which of six fish are shown. Start loads each fish's flag from SaveSystem, defaulting
 * to all shown, and copies the flags into the matching toggles. Each set method flips its fish
 * object's active state and records the result in the flag, and the flags are saved on quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_Fish : MonoBehaviour
{
    public GameObject GreyFish;
    public GameObject CranberryFish;
    public GameObject GoldFish;
    public GameObject WhiteFish;
    public GameObject PurpleFish;
    public GameObject OrangeFish;

    /// <summary>
    /// These are serialized fields, but Start always overwrites them with saved or default values.
    /// </summary>
    public bool isGreyFish;
    public bool isCranberryFish;
    public bool isGoldFish;
    public bool isWhiteFish;
    public bool isPurpleFish;
    public bool isOrangeFish;

    public Toggle GreyFishToggle;
    public Toggle CranberryFishToggle;
    public Toggle GoldFishToggle;
    public Toggle WhiteFishToggle;
    public Toggle PurpleFishToggle;
    public Toggle OrangeFishToggle;

    void Start()
    {
        FishManagerData loadData = SaveSystem.LoadFishManager();
        if (loadData != null)
        {
            isGreyFish = loadData.isGreyFish;
            isCranberryFish = loadData.isCranberryFish;
            isGoldFish = loadData.isGoldFish;
            isWhiteFish = loadData.isWhiteFish;
            isPurpleFish = loadData.isPurpleFish;
            isOrangeFish = loadData.isOrangeFish;
        }
        else
        {
            // Without save data, every fish starts visible.
            isGreyFish = true;
            isCranberryFish = true;
            isGoldFish = true;
            isWhiteFish = true;
            isPurpleFish = true;
            isOrangeFish = true;
        }

        // Only the toggles' checkmarks are set here; the fish objects' active states are changed
        // by initFishes or the set methods.
        GreyFishToggle.isOn = isGreyFish;
        CranberryFishToggle.isOn = isCranberryFish;
        GoldFishToggle.isOn = isGoldFish;
        WhiteFishToggle.isOn = isWhiteFish;
        PurpleFishToggle.isOn = isPurpleFish;
        OrangeFishToggle.isOn = isOrangeFish;
    }

    /// <summary>
    /// Makes each fish's active state equal its flag: false hides it and true shows it.
    /// </summary>
    private void initFishes()
    {
        if (!isGreyFish){GreyFish.SetActive(false);}
        else{GreyFish.SetActive(true);}

        if (!isCranberryFish){CranberryFish.SetActive(false);}
        else{CranberryFish.SetActive(true);}

        if (!isGoldFish){GoldFish.SetActive(false);}
        else{GoldFish.SetActive(true);}

        if (!isWhiteFish){WhiteFish.SetActive(false);}
        else{WhiteFish.SetActive(true);}

        if (!isPurpleFish){PurpleFish.SetActive(false);}
        else{PurpleFish.SetActive(true);}

        if (!isOrangeFish){OrangeFish.SetActive(false);}
        else{OrangeFish.SetActive(true);}
    }

    /// <summary>
    /// Flips the fish instead of reading a toggle value, so it stays in step with its toggle only
    /// if called once per change. The flag is then read back from activeSelf, so a fish that was
    /// visible before ends with its flag false.
    /// </summary>
    public void setGreyFish()
    {
        if (GreyFish.activeSelf) { GreyFish.SetActive(false); }
        else { GreyFish.SetActive(true); }
        isGreyFish = GreyFish.activeSelf;
    }

    /// <summary>
    /// Same flip-and-record pattern as setGreyFish, for CranberryFish.
    /// </summary>
    public void setCranberryFish()
    {
        if (CranberryFish.activeSelf) { CranberryFish.SetActive(false); }
        else { CranberryFish.SetActive(true); }
        isCranberryFish = CranberryFish.activeSelf;
    }

    public void setGoldFish()
    {
        if (GoldFish.activeSelf) { GoldFish.SetActive(false); }
        else { GoldFish.SetActive(true); }
        isGoldFish = GoldFish.activeSelf;
    }

    public void setWhiteFish()
    {
        if (WhiteFish.activeSelf) { WhiteFish.SetActive(false); }
        else { WhiteFish.SetActive(true); }
        isWhiteFish = WhiteFish.activeSelf;
    }

    public void setPurpleFish()
    {
        if (PurpleFish.activeSelf) { PurpleFish.SetActive(false); }
        else { PurpleFish.SetActive(true); }
        isPurpleFish = PurpleFish.activeSelf;
    }

    public void setOrangeFish()
    {
        if (OrangeFish.activeSelf) { OrangeFish.SetActive(false); }
        else { OrangeFish.SetActive(true); }
        isOrangeFish = OrangeFish.activeSelf;
    }

    /// <summary>
    /// SaveSystem receives this component, whose flags hold each fish's last flipped state.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveSystem.SaveFishManager(this);
    }
}
