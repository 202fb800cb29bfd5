using LitJson;
using UnityEngine;
