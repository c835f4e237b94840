// Stand-in for Unity's Standard Assets MouseLook and GrayscaleEffect, written for this project: the
// scripts only switch them on and off, so they do nothing else.
using UnityEngine;

public class MouseLook : MonoBehaviour { }

public class GrayscaleEffect : MonoBehaviour { }
