// Panuon.UI 的替身（stand-in）：NuGet 在此不提供 Panuon.UI，登录窗口只用到 PUButton，这里把它当作普通按钮。
using System.Windows.Controls;

namespace Panuon.UI
{
    public class PUButton : Button
    {
    }
}
