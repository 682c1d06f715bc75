// Stand-in for the Ultimate Mobile plug-in's in-app purchases (a billing service; not its code): no store is here,
// so a purchase never completes and nothing is bought unless a test marks it.
using System.Collections.Generic;

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    readonly HashSet<string> _bought = new HashSet<string>();

    public void Init() => System.Console.WriteLine("[store] purchases initialised");

    public bool IsProductPurchased(string id) => _bought.Contains(id);

    public void Purchase(string id) => System.Console.WriteLine("[store] purchase of " + id + " started: no store answered, nothing bought");

    /// <summary>Stand-in only, for a test's own call: the product reads as bought.</summary>
    public void MarkBoughtForTest(string id) => _bought.Add(id);
}
