/*
 * Asset listing the countries that need the privacy popup, plus the policy texts. Country lookup
 * is an exact, case-sensitive list match.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Privacy Policy Settings", menuName = "Configs/PrivacyPolicy/Privacy Policy Settings")]
public class PrivacyPolicySettings : ScriptableObject
{
    [SerializeField] private List<string> countriesWithPrivacy;
    [SerializeField] [Header("index 0 - on privacy, index 1 - on terms")] private string[] policyTexts;
    public string[] PolicyTexts => policyTexts;

    public bool ContainsCountry(string country)
    {
        return countriesWithPrivacy.Contains(country);
    }
}
