// Stands in for the licence the add-ins check (PrivaNex.Licensing, not in the repository). It always
// refuses: no key, setting, date or file lets it pass.
using System;

namespace PrivaNex.Licensing
{
    public class License
    {
        public bool ValidateLicense()
        {
            Console.Out.Write("\nNo PrivaNex licence is held: the licence check refuses.");
            return false;
        }
    }
}
