using System;
using System.Collections;

public partial class SpinDirector
{
    private IEnumerator displayWinCoroutine()
    {
        throw new NotImplementedException();
    }
}
