using UnityEngine;

ColorManager colorManager = Scene.colors();
MyPlayer ball = Scene.arena(out Player rival);
DenemePlayer cell = null;

// cell stays null until the cell is built, so the early lines log an empty mass.
void show(string step) => Debug.Log(step + ": ball " + ball.transform.position + ", " + GameManager.instance.gameState + ", rival layer " + rival.gameObject.layer + ", cell mass " + cell?.mass);

Host.frames();
show("Menu");
Host.mouse(400, 300, true);
Host.mouse(400, 300, false);
show("Click");
Host.mouse(400, 300, true);
Host.mouse(600, 300, true, 25);
show("Drag right");
ball.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = rival.gameObject });
Host.frames();
show("Hit the rival");
ball.transform.position = new Vector3(ball.transform.position.x, 0, ball.transform.position.z);
Host.frames();
show("Fell off");
// Fifty frames of 0.02 seconds are one second of host time.
Host.frames(50);
show("A second later");

cell = Scene.cell();
Host.click(0);
Host.frames(2);
show("Cell " + cell.name + ", first button");
Host.click(1);
Host.frames();
show("Second button");
show("playerStart " + cell.playerStart());
cell.addMass(5);
show("addMass 5");
cell.gameObject.SetActive(false);
show("Disabled " + cell.name);
Debug.Log("Colours: next " + colorManager.getNextColor() + ", previous " + colorManager.getPreviousColor() + ", random " + colorManager.getRandomColor());
