/*
 * Server data wrapper holding an SChangeUserGenderResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SChangeUserGender :  BaseServerData
{
    public SChangeUserGenderResult retData;
}
