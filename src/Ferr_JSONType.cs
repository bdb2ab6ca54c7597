/*
 * Names five JSON value kinds; there is no null kind.
 */
using System;


public enum Ferr_JSONType
{
    String,
    Number,
    Object,
    Array,
    Bool,
}
