/*
 * Pairs a pay-table value type with an array of integers. Both are set only in the constructor,
 * because the setters are private.
 */
using UnityEngine;

public class PayTableValue
{
    /// <summary>
    /// Implicit numbering gives BET_MULTIPLIER the value 1 and MIN_MATCH the value 2.
    /// </summary>
    public enum PayTableValueType
    {
        SPECIAL = 0,
        BET_MULTIPLIER,
        MIN_MATCH
    }

    private PayTableValue.PayTableValueType _type;
    private int[] _values; 

    public PayTableValue(PayTableValue.PayTableValueType type, int[] values)
    {
        this.type = type;
        // The array is stored as passed, so whoever holds it can still change its elements.
        this.values = values;
    }

    public PayTableValue.PayTableValueType type
    {
        get
        {
            return _type;
        }
        private set
        {
            _type = value;
        }
    }    

    public int[] values
    {
        get
        {
            return _values;
        }
        private set
        {
            _values = value;
        }
    }
}
