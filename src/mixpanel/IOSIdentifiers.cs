/*
 * Holds one static read-only flag, set to false, for Mixpanel's iOS settings.
 */
using UnityEngine;

namespace mixpanel{
namespace detail{

public class IOSIdentifiers{

    public static readonly bool MIXPANEL_USE_IOS_IFA_ENABLED = false;
}

}
}
