/// <summary>
/// Opens the GameStore window only after two replies have come back. openStore shows the connecting
/// indicator and resets the static state that the later calls share. onPayMsgBack and onMallMsgBack
/// each bump backLen, and whichever reply arrives second calls showStore. showStore hides the
/// indicator, then either refreshes an already open store at index or opens it, as a root window or
/// as a child of the saved window.
/// </summary>
public class GameStoreCaller {
    static int index = 0;
    static BaseWindow window;
    static int backLen = 0;

    public static void openStore(BaseWindow parentWindow = null, int gotoIndex = 0) {
        ConnectingService.show(true, true);
        index = gotoIndex;
        window = parentWindow;
        backLen = 0;
    }

    static void onPayMsgBack() {
        backLen++;
        // The check is == 2, not >= 2, so a third reply before the next openStore does nothing.
        if (backLen == 2)
        {
            showStore();
        }
    }

    static void onMallMsgBack() {
        backLen++;
        if (backLen == 2)
        {
            showStore();
        }
    }

    static void showStore() {
        ConnectingService.hide();
        if (SingletonTemplate<WindowManager>.Singleton.isWindowOpen("GameStore"))
        {
            SingletonTemplate<WindowManager>.Singleton.getWindow("GameStore").refresh(index);
        }
        else
        {
            if (window == null)
            {
                SingletonTemplate<WindowManager>.Singleton.openRoot("GameStore", index, UILayout.Center, UILayer.View);
            }
            else
            {
                window.openChildWindow("GameStore", index);
            }
        }
    }
}
