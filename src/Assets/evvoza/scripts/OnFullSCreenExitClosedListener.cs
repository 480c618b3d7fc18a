public delegate void OnFullSCreenExitClosedListener();
