/*
 * Shows six presents in a scrolling list and stores which ones the player has received as a
 * bitmask in database.player.presentInfo. DecodePresentInfo rebuilds the presentGot array from
 * that integer before any read. PresentGot sets one flag, then EncodePresentInfo writes and saves
 * the mask and RefreshMenu swaps that slot's buttons. Releasing present 0's button grants it
 * directly, while the other presents go through ShopManager.BuySpecialPack. The index field is
 * kept in step with uiPage and scrollingList by SetIndex, MoveToIndex and the AfterScrolling
 * callback.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PresentMenu : BasePanel
{
    public CountDownMenu countDownMenu;
    public ReadyMenu readyMenu;
    public ResultMenu resultMenu;
    public ScrollingBlockList scrollingList;
    public UIPage uiPage;
    public CustomButton[] presentButtons;
    public GameObject[] presentGotButtons;
    public exSpriteFont[] presentText;
    public CustomButton cheatBtn;
    public CustomButton cheat2btn;
    public CustomButton cheat3btn;
    /// <summary>
    /// presentButtons, presentGotButtons and presentText are indexed from 0 to MAX_PRESENT_NUM - 1,
    /// so each array needs at least that many entries.
    /// </summary>
    int MAX_PRESENT_NUM;
    int SHIP_PRESENT_INDEX;
    int CAT_PRESENT_INDEX;
    int DEFAULT_CAT_LEVEL;
    int index;
    /// <summary>
    /// Replaced by a new array on every DecodePresentInfo call, so it reflects the saved mask
    /// rather than earlier in-memory changes.
    /// </summary>
    bool[] presentGot;
    public CustomButton leftButton;
    public CustomButton rightButton;
    public PresentMenu()
    {
        MAX_PRESENT_NUM = 6;
        SHIP_PRESENT_INDEX = 4;
        CAT_PRESENT_INDEX = 2;
    }

    public override void Awake()
    {
        index = 0;
        // Each button gets its own closure from PresentFunction, so it keeps its own index. A
        // lambda written directly in this loop would capture the shared loop variable i, and
        // every button would see its final value of 6.
        scrollingList.afterSetIndexFunc = AfterScrolling;
        for (int i = 0; i < MAX_PRESENT_NUM; i++)
            presentButtons[i].releaseFunc = PresentFunction(i);
    }

    public override void Start()
    {
        base.Start();
        Init();
        leftButton.releaseFunc = Left;
        rightButton.releaseFunc = Right;
    }

    /// <summary>
    /// The returned delegate binds btnIndex, so each button calls GetPresent with its own slot
    /// number.
    /// </summary>
    Action PresentFunction(int btnIndex)
    {
        return (delegate()
        {
            GetPresent(btnIndex);
        });
    }

    public override void  ShowMenu()
    {
        int i;
        base.ShowMenu();
        Init();
        // Stops at the first present not yet received, so the menu opens on it.
        for (i = 0; i < MAX_PRESENT_NUM; i++)
        {
            if (!presentGot[i])
            {
                break;
            }
        }

        // When every present has been received, the loop ends with i equal to MAX_PRESENT_NUM,
        // which is out of range, so the view starts at slot 0.
        if (i == MAX_PRESENT_NUM)
        {
            i = 0;
        }
        SetIndex(i);
        // During the GetGift tutorial stage, the tutorial's own display is shown on top of this
        // menu.
        if (TutorialManager.Instance().InTutorial(TutorialStage.GetGift))
        {
            TutorialManager.Instance().curTutorial.ShowMenu();
        }
    }

    public virtual void ShowMenuWithIndex(int _index)
    {
        base.ShowMenu();
        Init();
        // Clamps out-of-range requests, so 9 opens slot 5 and -1 opens slot 0.
        _index = Mathf.Clamp(_index, 0, MAX_PRESENT_NUM - 1);
        SetIndex(_index);
        if (TutorialManager.Instance().InTutorial(TutorialStage.GetGift))
        {
            TutorialManager.Instance().curTutorial.ShowMenu();
        }
    }

    public virtual void ShowMenuWithRandom()
    {
        int i;
        base.ShowMenu();
        Init();
        // Starts at 0 and draws random slots until one is not received, so an unreceived present 0
        // is always chosen.
        for (i = 0; presentGot[i]; i = UnityEngine.Random.Range(0, MAX_PRESENT_NUM))
            continue;
        SetIndex(i);
        if (TutorialManager.Instance().InTutorial(TutorialStage.GetGift))
        {
            TutorialManager.Instance().curTutorial.ShowMenu();
        }
    }

    public override void  HideMenu()
    {
        MenuSystem menuSystem = MenuSystem.Instance();
        base.HideMenu();
        // Each check looks at the menus that stay active under this panel and refreshes whatever a
        // received present may have changed there.
        if (menuSystem.countDownMenu.gameObject.activeInHierarchy)
        {
            PlayerController.Instance().ResumeCountDown();
        }
        if (menuSystem.resultMenu.gameObject.activeInHierarchy)
        {
            menuSystem.resultMenu.UpdateLevelUpTimes();
        }
        if (menuSystem.readyMenu.gameObject.activeInHierarchy)
        {
            menuSystem.readyMenu.UpdatePresentBtn();
            menuSystem.readyMenu.shipSelectBoard.RefreshShips();
        }
        TutorialManager.Instance().CheckTutorialDeparture();
    }

    /// <summary>
    /// Counts presents still to be received, so a mask of 5 (slots 0 and 2 received) returns 4.
    /// </summary>
    public virtual int GetPresentNum()
    {
        int count = 0;
        DecodePresentInfo();
        for (int i = 0; i < MAX_PRESENT_NUM; i++)
            if (!presentGot[i])
            {
                count++;
            }
        return count;
    }

    public virtual int GetPresentGotNum()
    {
        int presentGotNum = 0;
        DecodePresentInfo();
        for (int i = 0; i < MAX_PRESENT_NUM; i++)
            if (presentGot[i])
            {
                presentGotNum++;
            }
        return presentGotNum;
    }

    public virtual bool GetShipPresentGot()
    {
        DecodePresentInfo();
        return presentGot[SHIP_PRESENT_INDEX];
    }

    public virtual bool GetCatPresentGot()
    {
        DecodePresentInfo();
        return presentGot[CAT_PRESENT_INDEX];
    }

    /// <summary>
    /// Decoding must come before RefreshMenu because RefreshMenu reads presentGot.
    /// </summary>
    void Init()
    {
        DecodePresentInfo();
        RefreshMenu();
        uiPage.Init(MAX_PRESENT_NUM);
    }

    void EncodePresentInfo()
    {
        Database database = Database.Instance();
        int presentInfo = 0;
        for (int i = 0; i < MAX_PRESENT_NUM; i++)
            if (presentGot[i])
            {
                // Adds 2^i for each received slot, so slots 0 and 2 give 1 + 4 = 5.
                presentInfo = (int)((float)presentInfo + Mathf.Pow(2f, (float)i));
            }
        database.player.presentInfo = presentInfo;
        database.Save();
    }

    void DecodePresentInfo()
    {
        Database database = Database.Instance();
        presentGot = new bool[MAX_PRESENT_NUM];
        int presentInfo = database.player.presentInfo;
        // Works from the highest bit down and subtracts each power it finds. For 5, i = 2 leaves 1
        // and marks slot 2, then i = 0 leaves 0 and marks slot 0.
        for (int i = MAX_PRESENT_NUM - 1; i >= 0; i--)
            if ((float)presentInfo >= Mathf.Pow(2f, (float)i))
            {
                presentInfo = (int)((float)presentInfo - Mathf.Pow(2f, (float)i));
                presentGot[i] = true;
            }
    }

    /// <summary>
    /// Both views jump straight to the clamped index.
    /// </summary>
    void SetIndex(int _index)
    {
        index = Mathf.Clamp(_index, 0, MAX_PRESENT_NUM - 1);
        uiPage.SetIndex(index);
        scrollingList.SetIndex(index);
    }

    void MoveToIndex(int _index)
    {
        index = Mathf.Clamp(_index, 0, MAX_PRESENT_NUM - 1);
        uiPage.SetIndex(index);
        // Calls scrollingList.MoveToIndex instead of SetIndex, which is the call the arrow buttons
        // use.
        scrollingList.MoveToIndex(index);
    }

    /// <summary>
    /// Called by scrollingList after it sets an index, so a scroll made by the user updates index
    /// and the page indicator.
    /// </summary>
    void AfterScrolling()
    {
        index = scrollingList.GetIndex();
        uiPage.SetIndex(index);
    }

    void GetPresent(int _index)
    {
        int num;
        num = Mathf.Clamp(_index, 0, MAX_PRESENT_NUM - 1);
        // Only present 0 is granted here. Slots 1–5 are passed to BuySpecialPack and are not
        // marked as received by this method.
        if (num == 0)
        {
            PresentGot(0);
        }else
        {
            ShopManager.Instance().BuySpecialPack(num);
        }
    }

    void Left()
    {
        // At slot 0, index - 1 is clamped back to 0 by MoveToIndex, and Right stops at 5 in the
        // same way.
        MoveToIndex(index - 1);
    }

    void Right()
    {
        MoveToIndex(index + 1);
    }

    void RefreshMenu()
    {
        // Each slot shows exactly one of its two buttons: the claim button if not received, the
        // received marker if it has been.
        for (int i = MAX_PRESENT_NUM - 1; i >= 0; i--)
        {
            presentButtons[i].gameObject.SetActive(true);
            presentGotButtons[i].gameObject.SetActive(false);
            if (presentGot[i])
            {
                presentButtons[i].gameObject.SetActive(false);
                presentGotButtons[i].gameObject.SetActive(true);
            }
        }
    }

    public virtual void  PresentGot(int _index)
    {
        PresentMenu presentMenu;
        MenuSystem menuSystem;
        int num;
        ItemManager itemManager;
        Database database;
        presentMenu = this;
        menuSystem = MenuSystem.Instance();
        num = Mathf.Clamp(_index, 0, MAX_PRESENT_NUM - 1);
        itemManager = ItemManager.Instance();
        database = Database.Instance();
        AudioManager.Instance().PlaySound(am.upgradeClip);
        int num2 = _index;
        // The reward branches use the raw _index, while the received flag below uses the clamped
        // num.
        if (num2 == 0)
        {
            itemManager.AddItemToBag(database.GetItemData("ITEM_1").item, 5);
            itemManager.AddItemToBag(database.GetItemData("ITEM_0").item, 5);
            presentMenu.ShowPresentContent(_index);
        }
        else if (num2 == 1)
        {
            database.AddFish(50);
            database.AddCoins(50000);
            itemManager.AddItemToBag(database.GetItemData("ITEM_2").item, 2);
            itemManager.AddItemToBag(database.GetItemData("ITEM_3").item, 2);
            itemManager.AddItemToBag(database.GetItemData("ITEM_0").item, 5);
            presentMenu.ShowPresentContent(_index);
        }
        else if (num2 == 2)
        {
            // Slot 2 gives only cats. They are drawn after the player presses OK on the message.
            MessageManager.Instance().AddOKMessage("恭喜您！", "您获得了以下物品：\n" + presentText[_index].text, GetThreeRandomCats);
        }
        else if (num2 == 3)
        {
            // Slot 3 adds fish, coins and items at once and draws three cats after OK.
            MessageManager.Instance().AddOKMessage("恭喜您！", "您获得了以下物品：\n" + presentText[_index].text, GetThreeRandomCats);
            database.AddFish(200);
            database.AddCoins(30000);
            itemManager.AddItemToBag(database.GetItemData("ITEM_1").item, 15);
        }
        else if (num2 == 4)
        {
            database.ShipUnlock(100001);
            database.AddFish(300);
            itemManager.AddItemToBag(database.GetItemData("ITEM_1").item, 30);
            itemManager.AddItemToBag(database.GetItemData("ITEM_0").item, 10);
            presentMenu.ShowPresentContent(_index);
        }
        else if (num2 == 5)
        {
            database.AddFish(500);
            itemManager.AddItemToBag(database.GetItemData("ITEM_1").item, 10);
            itemManager.AddItemToBag(database.GetItemData("ITEM_0").item, 10);
            presentMenu.ShowPresentContent(_index);
        }

        // Set after the rewards, then saved by EncodePresentInfo, so the present cannot be claimed
        // again after a restart.
        presentGot[num] = true;
        // Only present 0 advances the GetGift tutorial.
        if (num == 0 && TutorialManager.Instance().InTutorial(TutorialStage.GetGift))
        {
            TutorialManager.Instance().curTutorial.NextStage();
        }
        presentMenu.EncodePresentInfo();
        presentMenu.RefreshMenu();
    }

    void GetThreeRandomCats()
    {
        MenuSystem menuSystem = MenuSystem.Instance();
        // The slot panel is set up for three reveals, with GetRandomCat given as its
        // showNewItemFunc. The first reveal is made here directly.
        menuSystem.slotPanel.isTenGacha = true;
        menuSystem.slotPanel.times = 3;
        menuSystem.slotPanel.showNewItemFunc = GetRandomCat;
        GetRandomCat();
    }

    void GetRandomCat()
    {
        MenuSystem menuSystem = MenuSystem.Instance();
        WeaponManager weaponManager = WeaponManager.Instance();
        System.Collections.Generic.List<int> noGetCats = new System.Collections.Generic.List<int>();
        // Checks weapon types 0 to 14 and collects every one not in the Bought state.
        for (int i = 0; i < 15; i++)
        {
            if (weaponManager.GetState((WeaponType)i) != ItemState.Bought)
            {
                noGetCats.Add(i);
            }
        }
        // When all 15 are owned, the draw gives 12 fish instead of a cat.
        if (noGetCats.Count == 0)
        {
            menuSystem.slotPanel.ShowNewFish(12);
            Database.Instance().AddFish(12);
            Database.Instance().Save();
        }
        else
        {
            int pick = UnityEngine.Random.Range(0, noGetCats.Count);
            WeaponType weaponType = (WeaponType)noGetCats[pick];
            menuSystem.slotPanel.ShowNewCat(weaponType);
            // Marks the drawn cat as owned at DEFAULT_CAT_LEVEL, flags it as newly obtained and
            // saves, so a later draw will not pick it again.
            WeaponManager.Instance().weapons[(int)weaponType].SetLevel(DEFAULT_CAT_LEVEL);
            WeaponManager.Instance().weapons[(int)weaponType].itemState = ItemState.Bought;
            WeaponManager.Instance().weapons[(int)weaponType].newGet = 1;
            MenuSystem.Instance().catsMenu.SetCat(weaponType);
            Database.Instance().Save();
            noGetCats.RemoveAt(pick);
        }
    }

    /// <summary>
    /// Wraps ShowPresentContent for a given slot as a Boo ICallable, using ActionCallable.
    /// </summary>
    ICallable ShowPresentContentFunc(int _index)
    {
        return new ActionCallable(delegate()
        {
            ShowPresentContent(_index);
        });
    }

    void ShowPresentContent(int _index)
    {
        MessageManager.Instance().AddMessage("恭喜您！", "您获得了以下物品：\n" + presentText[_index].text);
    }

    /// <summary>
    /// Adapts a plain Action to the Boo.Lang ICallable interface.
    /// </summary>
    class ActionCallable : ICallable
    {
        readonly Action action;

        public ActionCallable(Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// Ignores args and always returns null.
        /// </summary>
        public object Call(object[] args)
        {
            action();
            return null;
        }
    }
}
