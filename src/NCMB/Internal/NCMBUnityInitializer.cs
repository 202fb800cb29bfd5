using UnityEngine;

namespace NCMB.Internal
{
}
