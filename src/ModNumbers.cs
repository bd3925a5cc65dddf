/*
 * Each frame, including in edit mode, reduces numerator/denominator into the result fields by
 * dividing out shared divisors no larger than maxModNumber.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ModNumbers : MonoBehaviour {
    public int maxModNumber = 100;

    public int numerator;
    public int denominator;
    public int resultNumerator;
    public int resultDenominator;

    // Update is called once per frame
    private void Update() {
        CaculeteFraction();
    }

    /// <summary>
    /// Tries divisors from countLenght down to 1 and divides both by the first that fits; since 1
    /// always fits, a result of 1 means nothing was removed.
    /// </summary>
    public int GetMaxMod(ref int numeratorValue, ref int denominatorValue, int countLenght) {
        for (int i = countLenght; i >= 1; i--) {
            if (numeratorValue % i == 0 && denominatorValue % i == 0) {
                numeratorValue = numeratorValue / i;
                denominatorValue = denominatorValue / i;

                return i;
            }
        }

        return 1;
    }

    [ContextMenu("CaculeteFraction")]
    public void CaculeteFraction() {
        resultNumerator = numerator;
        resultDenominator = denominator;

        // Repeats because a shared factor can exceed maxModNumber: 200/400 with 100 gives 2/4,
        // then 1/2, then 1. The zero test stops 0/0, which every divisor divides.
        while (GetMaxMod(ref resultNumerator, ref resultDenominator, maxModNumber) != 1
               && (resultNumerator != 0 || resultDenominator != 0)) {
        }
    }
}
