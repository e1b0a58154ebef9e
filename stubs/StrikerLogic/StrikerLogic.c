/* Stand-in for the game's native match library "StrikerLogic" (called by Globals, CameraFreekick, ShootGUI,
   accelerometerController and NetSystem through DllImport): a match clock, both sides placed in the formation of
   their tactic, the controlled player moved by the stick, shots and passes that travel, goals, outs and statistics.
   The side not controlled plays by simple rules, no tactics AI: its nearest player goes for the ball, the holder runs
   at the goal it attacks and shoots in range, speed and aim from the stats set and the difficulty given to init.
   Keepers save a shot within reach as likely as their defence says; one tackle from behind in eight is a foul and a free
   kick, every second foul of a player a yellow card. A random generator seeded by init keeps a match repeatable.
   Unity units: goal lines at z = +-690, touchlines at x = +-450, posts at x = +-74, bar at y = 56.
   The camera looks from the +x touchline: stick right is +z, stick down is +x. One updateState is one 1/30 s frame.
   C# bools arrive and leave as 4-byte ints. */
#include <math.h>
#include <stdlib.h>
#include <string.h>

enum { G_START = 0, G_PLAYING = 1, G_END = 2, G_FREEKICK = 4, G_THROWIN = 5, G_GOAL = 6, G_GOALKICK = 7, G_CORNER = 8, G_FAULT = 10, G_HALFTIME = 12, G_YELLOW = 14 };
enum { STOPPED = 0, RUNNING = 1, SHOOTING = 3, CELEBRATION = 5, STOPPED_BALL = 9, RUNNING_BALL = 10, SORROW = 13 };
#define DT (1.0f / 30)
#define HALF_MS 2700000.0
#define LINE 690.0f
#define SIDE 450.0f
#define POST 74.0f
#define BAR 56.0f
#define GRAV 132.0f
#define MAXG 64

typedef struct { float x, z, dx, dz, bx, bz; int st; } Man;
static Man men[2][11];	/* 0..9 field players, 10 keeper */
static Man refs[3];
static float bx, by, bz, vx, vy, vz;
static int own_t = -1, own_p, last_t, last_p, shooter = -1, passer = -1, flying, fire;
static int state, ticks, tutTicks, half, two, tutorial, tut_state, freekick, claquetes, lastEvTeam, offCards, kickTeam, card, lastYellow, held;
static double clockMs, msPerTick;
static int ctrl[2];
static float inX[2], inY[2], moved[2];
static int push[2], push2[2], lastPush[2], lastPush2[2];
static float force[2], skill;
static unsigned seed;
static int shots[2][10], gate[2][10], goalsP[2][10], passes[2][10], passOk[2][10], yellow[2][10], red[2][10], fireBoots[2][10], faults[2][10];
static int corners[2], poss[2], goalsT[2];
static float energy[2][10], speedStat[2][10], shootStat[2][10], defStat[2][10], techStat[2][10], keeperDef[2], accel[2], fkIn[3], hands[6];
static int gMin[MAXG], gTeam[MAXG], gPlayer[MAXG], nGoals;
static int collision = -1, netType = -1;
static float netData[4];
static float spot[2][10][2];

static float dirOf(int t) { return ((half == 0) == (t == 0)) ? 1.0f : -1.0f; }	/* +1: this side attacks +z */
static float clampf(float v, float a, float b) { return v < a ? a : v > b ? b : v; }
static float rnd(void) { seed = seed * 1103515245u + 12345u; return (seed >> 8 & 0xffff) / 65536.0f; }
static int ai(int t) { return t == 1 && !two; }

/* the tactic resource: '#' comment lines, then one line per field player "rol x z", x across the pitch (-1..1),
   z from the own goal line (0) to halfway (1); missing players take a 4-4-2 */
static void readTactic(int t, const unsigned char *b)
{
	int n = 0, i = 0;
	while (b && n < 10 && i < 4096 && b[i]) {
		if (b[i] == '#') { while (i < 4096 && b[i] && b[i] != '\n') i++; continue; }
		if (b[i] >= 'A' && b[i] <= 'Z') {
			char *e; const char *s = (const char *)b + i + 1;
			float x = strtof(s, &e), z = strtof(e, &e);
			if (e == s) break;
			spot[t][n][0] = x; spot[t][n][1] = z; n++;
			i = (int)((const unsigned char *)e - b);
		} else i++;
	}
	for (; n < 10; n++) { int k = n < 4 ? 0 : n < 8 ? 1 : 2, j = n < 8 ? n % 4 : n - 8, c = k < 2 ? 4 : 2; spot[t][n][0] = ((j + 0.5f) / c * 2 - 1) * 0.8f; spot[t][n][1] = 0.3f * (k + 1); }
}

/* formation spot of player p in its own half, before the shift toward the ball */
static void baseSpot(int t, int p, float *x, float *z)
{
	*x = spot[t][p][0] * SIDE;
	*z = -dirOf(t) * LINE * (1 - spot[t][p][1]);
}

static void give(int t, int p)
{
	own_t = t; own_p = p; last_t = t; last_p = p; flying = 0; fire = 0; vx = vy = vz = 0; held = 0;
	if (passer >= 0 && t == passer / 10) { passOk[t][passer % 10]++; }
	passer = -1;
	if (p < 10 && ctrl[t] != p && (t == 0 || two)) ctrl[t] = p;
}

static int nearest(int t, float x, float z)
{
	int best = 0, p; float d, bd = 1e9f;
	for (p = 0; p < 10; p++) { d = hypotf(men[t][p].x - x, men[t][p].z - z); if (d < bd && !red[t][p]) { bd = d; best = p; } }
	return best;
}

/* places everybody for a restart; the ball goes to team t's nearest player at (x, z) */
static void restart(int st, int t, float x, float z)
{
	int s, p;
	for (s = 0; s < 2; s++) for (p = 0; p < 10; p++) { baseSpot(s, p, &men[s][p].x, &men[s][p].z); men[s][p].st = STOPPED; men[s][p].dx = 0; men[s][p].dz = dirOf(s); }
	for (s = 0; s < 2; s++) { men[s][10].x = 0; men[s][10].z = -dirOf(s) * (LINE - 10); men[s][10].st = 0; }
	bx = x; by = 0; bz = z;
	p = st == G_START && !red[t][9] ? 9 : nearest(t, x, z);
	men[t][p].x = x; men[t][p].z = z - dirOf(t) * 8;
	give(t, p);
	men[t][p].st = STOPPED_BALL;
	state = st; ticks = 0; shooter = -1;
}

/* a foul by t's player p: the other side's free kick there; each second foul of a player a yellow card, the second a red */
static void foul(int t, int p)
{
	faults[t][p]++; lastEvTeam = t;
	card = !offCards && faults[t][p] % 2 == 0;
	if (card) { lastYellow = ++yellow[t][p]; if (lastYellow == 2) red[t][p]++; }
	/* there, on the pitch and clear of the fouled side's own goal (the free-kick camera would stand behind its net) */
	restart(G_FAULT, 1 - t, clampf(bx, 5 - SIDE, SIDE - 5), dirOf(1 - t) * clampf(bz * dirOf(1 - t), 150 - LINE, LINE - 10));
}

/* t's player p takes the ball from its holder, once he has held it half a second: one time in eight a foul when he comes
   from behind him, running the way the holder faces */
static void tackle(int t, int p)
{
	Man *h = &men[own_t][own_p], *m = &men[t][p];
	if (held < 15) return;
	if (h->dx * m->dx + h->dz * m->dz > 0 && rnd() < 0.125f) foul(t, p); else give(t, p);
}

/* turns m toward (x, z) and moves him up to step there; returns the distance he had to go */
static float moveTo(Man *m, float x, float z, float step)
{
	float dx = x - m->x, dz = z - m->z, d = hypotf(dx, dz);
	if (d > 0.01f) { m->dx = dx / d; m->dz = dz / d; }
	if (d > step) { m->x += m->dx * step; m->z += m->dz * step; m->st = RUNNING; }
	return d;
}

/* the controlled player's shot bar, from his shooting: ShootGUI fills it in twice this many seconds, as the force grows */
static float cutOf(void) { return 1.3f - shootStat[0][ctrl[0]] / 165; }

int init(unsigned char *tactic0, unsigned char *tactic1, int online, unsigned char *ip, int typeOfIA, int cameraType, int minutes, int typeOfControl, int twoPlayers, int tut)
{
	int t, p;
	memset(shots, 0, sizeof shots); memset(gate, 0, sizeof gate); memset(goalsP, 0, sizeof goalsP);
	memset(passes, 0, sizeof passes); memset(passOk, 0, sizeof passOk); memset(yellow, 0, sizeof yellow);
	memset(red, 0, sizeof red); memset(fireBoots, 0, sizeof fireBoots); memset(faults, 0, sizeof faults);
	memset(corners, 0, sizeof corners); memset(poss, 0, sizeof poss); memset(goalsT, 0, sizeof goalsT);
	for (t = 0; t < 2; t++) for (p = 0; p < 10; p++) { energy[t][p] = 99; speedStat[t][p] = 60; shootStat[t][p] = defStat[t][p] = techStat[t][p] = 40; }
	skill = (float[]){ 0.85f, 1.0f, 1.15f, 0.7f }[typeOfIA & 3];	/* easy, medium, hard, dumb */ seed = 1 + typeOfIA * 7919u + minutes; card = lastYellow = 0;
	readTactic(0, tactic0); readTactic(1, tactic1);
	if (minutes <= 0) minutes = 5;
	msPerTick = 2 * HALF_MS / (minutes * 60.0 * 30.0);
	clockMs = 0; half = 0; nGoals = 0; two = twoPlayers; tutorial = tut; tut_state = 0; tutTicks = 0; freekick = 0;
	memset(moved, 0, sizeof moved); accel[0] = accel[1] = 0; collision = netType = -1;
	kickTeam = 0; ctrl[0] = ctrl[1] = 9;
	restart(G_START, 0, 0, 0);
	return 0;
}

void setInputs(float x, float y, int p, int p2) { inX[0] = x; inY[0] = y; push[0] = p; push2[0] = p2; }
void setInputsPlayer2(float x, float y, int p, int p2) { inX[1] = x; inY[1] = y; push[1] = p; push2[1] = p2; }
void setInputsFK(float x, float y, int p, int p2) { fkIn[0] = x; fkIn[1] = y; }
void setAccelerometer(float x, float y) { accel[0] = x; accel[1] = y; }

static void kick(float tx, float tz, float speed, float up, int isShot)
{
	float d = hypotf(tx - bx, tz - bz);
	if (d < 1) d = 1;
	vx = (tx - bx) / d * speed; vz = (tz - bz) / d * speed; vy = up;
	if (isShot) { shots[own_t][own_p]++; shooter = own_t * 10 + own_p; fire = fireBoots[own_t][own_p]; }
	else { passes[own_t][own_p]++; passer = own_t * 10 + own_p; }
	men[own_t][own_p].st = SHOOTING;
	own_t = -1; flying = 1; ticks = 0;
}

static void control(int t)
{
	Man *m = &men[t][ctrl[t]];
	float sp = 110 + speedStat[t][ctrl[t]] * 1.2f, ix = inY[t], iz = inX[t];
	float len = hypotf(ix, iz);
	if (len > 1) { ix /= len; iz /= len; len = 1; }
	m->x = clampf(m->x + ix * sp * DT, -SIDE - 20, SIDE + 20); m->z = clampf(m->z + iz * sp * DT, -LINE - 20, LINE + 20);
	if (len > 0.05f) { m->dx = ix; m->dz = iz; moved[t] += len * sp * DT; energy[t][ctrl[t]] -= 0.01f; }
	int has = own_t == t && own_p == ctrl[t];
	m->st = has ? (len > 0.05f ? RUNNING_BALL : STOPPED_BALL) : (len > 0.05f ? RUNNING : STOPPED);
	if (has) {
		if (push[t]) { force[t] += 100 / (60 * cutOf()); if (force[t] > 100) force[t] = 100; }
		if (lastPush[t] && !push[t]) {	/* shot at the goal attacked, aimed sideways by the stick and the tilt */
			float f = force[t];
			kick(clampf(ix * 90 + accel[0] * 40, -120, 120), dirOf(t) * (LINE + 30), 380 + f * 4, f * f * 0.015f, 1);
			if (tutorial && (tut_state == 5 || tut_state == 7)) tut_state++;
		} else if (lastPush2[t] && !push2[t]) {	/* pass to the mate best placed along the stick (or the nearest) */
			int j, best = -1; float bs = 1e9f;
			for (j = 0; j < 10; j++) if (j != ctrl[t]) {
				float ddx = men[t][j].x - m->x, ddz = men[t][j].z - m->z, d = hypotf(ddx, ddz);
				float s = len > 0.05f ? d * (2.2f - (ddx * ix + ddz * iz) / (d * len + 0.01f)) : d;
				if (s < bs) { bs = s; best = j; }
			}
			float d = hypotf(men[t][best].x - bx, men[t][best].z - bz);
			kick(men[t][best].x, men[t][best].z, 150 + d * 1.2f, d > 300 ? 60 : 0, 0);
			if (tutorial && (tut_state == 1 || tut_state == 2 || tut_state == 4 || tut_state == 6)) tut_state++;
		}
	} else if (own_t == 1 - t && hypotf(bx - m->x, bz - m->z) < 14) tackle(t, ctrl[t]);	/* tackle on contact */
	if (!push[t]) force[t] = 0;
	lastPush[t] = push[t]; lastPush2[t] = push2[t];
	if (tutorial && (tut_state == 0 || tut_state == 3) && moved[t] > 150) { tut_state++; moved[t] = 0; }
}

static void scored(int t)
{
	int p = shooter >= 0 ? shooter % 10 : last_p % 10;
	if (shooter >= 0 && shooter / 10 == t) gate[t][p]++;
	if (nGoals < MAXG) { gMin[nGoals] = (int)(clockMs / 1000); gTeam[nGoals] = t; gPlayer[nGoals] = last_t == t ? p : -p; nGoals++; }
	if (last_t == t) goalsP[t][p]++;
	goalsT[t]++; lastEvTeam = t;
	netType = (bz > 0 ? 5 : 1); netData[0] = bx; netData[1] = by; netData[2] = bz; netData[3] = hypotf(vx, vz) / 20;	/* 5: porteria_01's net, at +z */
	collision = 2; state = G_GOAL; ticks = 0; kickTeam = 1 - t; flying = 0; vx = vy = vz = 0;
}

static void ball(void)
{
	if (own_t >= 0) {
		Man *m = &men[own_t][own_p];
		bx = m->x + m->dx * 6; bz = m->z + m->dz * 6; by = 0; poss[own_t]++; held++;
		return;
	}
	float oz = bz;
	bx += vx * DT; by += vy * DT; bz += vz * DT;
	if (by > 0 || vy > 0) vy -= GRAV * DT;
	if (by < 0) { by = 0; if (vy < -20) { vy = -vy * 0.5f; collision = 4; } else vy = 0; }
	if (by == 0) { vx *= 0.99f; vz *= 0.99f; }
	int t = bz > 0 ? (dirOf(0) > 0 ? 0 : 1) : (dirOf(0) > 0 ? 1 : 0);	/* side attacking this end */
	if (fabsf(bz) > LINE - 10 && fabsf(oz) <= LINE - 10 && fabsf(bx - men[1 - t][10].x) < 45 && by < BAR && rnd() * 170 < keeperDef[1 - t]) {
		if (shooter >= 0 && shooter / 10 == t) gate[t][shooter % 10]++;	/* in the keeper's reach: held, or pushed out for a corner */
		if (rnd() < 0.5f) restart(G_GOALKICK, 1 - t, 0, (bz > 0 ? 1 : -1) * (LINE - 60));
		else { corners[t]++; restart(G_CORNER, t, bx > 0 ? SIDE - 5 : 5 - SIDE, (bz > 0 ? 1 : -1) * (LINE - 5)); }
		return;
	}
	if (fabsf(bz) > LINE && fabsf(oz) <= LINE) {
		float ax = fabsf(bx);
		if ((ax >= POST && ax < POST + 5 && by < BAR + 5) || (ax < POST && by >= BAR && by < BAR + 5)) {
			vz = -vz * 0.6f; bz = oz; collision = 0;	/* post or bar */
		} else if (ax < POST && by < BAR) scored(t);
		else {
			lastEvTeam = last_t;
			if (last_t == t) restart(G_GOALKICK, 1 - t, 0, (bz > 0 ? 1 : -1) * (LINE - 60));
			else { corners[t]++; restart(G_CORNER, t, bx > 0 ? SIDE - 5 : 5 - SIDE, (bz > 0 ? 1 : -1) * (LINE - 5)); }
		}
		return;
	}
	if (fabsf(bx) > SIDE) { lastEvTeam = last_t; restart(G_THROWIN, 1 - last_t, bx > 0 ? SIDE - 5 : 5 - SIDE, clampf(bz, -LINE + 10, LINE - 10)); return; }
	if (by < 20 && hypotf(vx, vz) < 300) {	/* a player at the ball takes it; the team that just kicked it waits a moment */
		int t, p;
		for (t = 0; t < 2; t++) for (p = 0; p < 10; p++)
			if (hypotf(men[t][p].x - bx, men[t][p].z - bz) < 10 && (ticks > 8 || t != last_t) && !red[t][p]) { give(t, p); return; }
	}
	if (hypotf(vx, vz) < 5) { flying = 0; fire = 0; }
}

/* the holder of a side the library plays runs at the goal it attacks and shoots in range, aim and power from his stats */
static void attack(int t, int p)
{
	Man *m = &men[t][p];
	float gz = dirOf(t) * LINE, sh = shootStat[t][p];
	if (hypotf(m->x, gz - m->z) < (120 + sh * 2) * skill) {
		kick(clampf((rnd() * 2 - 1) * (POST * 1.2f + (120 - sh) * 1.5f / skill), -SIDE, SIDE), gz + dirOf(t) * 30, 380 + sh * 4, 30 + rnd() * (40 + (100 - sh) / skill), 1);
		return;
	}
	moveTo(m, m->x * 0.9f, gz, (70 + speedStat[t][p]) * skill * DT);
	m->st = RUNNING_BALL;
}

static void others(void)
{
	int t, p;
	for (t = 0; t < 2; t++) {
		for (p = 0; p < 10; p++) {
			Man *m = &men[t][p];
			if ((t == 0 || two) && p == ctrl[t]) continue;
			if (red[t][p]) { m->x = SIDE + 30; m->st = STOPPED; continue; }	/* sent off */
			if (m->st == SHOOTING && ticks < 10) continue;
			if (own_t == t && own_p == p) { if (ai(t)) attack(t, p); else m->st = STOPPED_BALL; continue; }
			if (own_t == 1 - t && state == G_PLAYING && hypotf(bx - m->x, bz - m->z) < 12 && rnd() < (0.1f + defStat[t][p] / 400) * (ai(t) ? skill : 1)) {
				tackle(t, p);	/* at the holder, tackles now and then */
				continue;
			}
			float x, z, step = (60 + speedStat[t][p]) * DT; baseSpot(t, p, &x, &z);
			x = clampf(x + bx * 0.3f, -SIDE, SIDE); z = clampf(z + bz * 0.5f, -LINE, LINE);
			if (ai(t) && p == ctrl[t] && state == G_PLAYING) moveTo(m, bx, bz, (90 + speedStat[t][p]) * skill * DT);	/* goes for the ball */
			else if (moveTo(m, x, z, step) <= step) { moveTo(m, bx, bz, 1e9f); m->st = STOPPED; }	/* at his spot, faces the ball */
		}
		men[t][10].x = clampf(bx * 0.1f, -30, 30); men[t][10].dx = 0; men[t][10].dz = dirOf(t);
		men[t][10].z = -dirOf(t) * (LINE - 10);
	}
	refs[0].x = bx - 60; refs[0].z = bz - 40; refs[0].dx = 1; refs[0].dz = 0;
	refs[1].x = -SIDE - 10; refs[1].z = clampf(bz, 0, LINE); refs[1].dx = 1;
	refs[2].x = SIDE + 10; refs[2].z = clampf(bz, -LINE, 0); refs[2].dx = -1;
}

static void celebrate(int t)
{
	int s, p;
	for (s = 0; s < 2; s++) for (p = 0; p < 10; p++) men[s][p].st = s == t ? CELEBRATION : SORROW;
}

void updateState(void)
{
	int t;
	ticks++;
	switch (state) {
	case G_HALFTIME: case G_END: return;
	case G_FREEKICK: if (!freekick && ticks > 30) { state = G_PLAYING; ticks = 0; } return;	/* the library's side takes it */
	case G_FAULT: case G_YELLOW:	/* the foul, its card if any, then the free kick */
		if (ticks > 30) { state = card ? G_YELLOW : G_FREEKICK; ticks = card = 0; freekick = state == G_FREEKICK && own_t == 0; }
		return;
	case G_GOAL:
		if (ticks == 1) celebrate(1 - kickTeam);
		if (ticks > 90) { restart(G_START, kickTeam, 0, 0); claquetes = 1; }
		return;
	case G_START: case G_THROWIN: case G_GOALKICK: case G_CORNER:
		if (ticks > 30) { state = G_PLAYING; ticks = 0; }
		return;
	}
	clockMs += msPerTick;
	if (half == 0 && clockMs >= HALF_MS) { clockMs = HALF_MS; state = G_HALFTIME; return; }
	if (clockMs >= 2 * HALF_MS) { clockMs = 2 * HALF_MS; state = G_END; return; }
	for (t = 0; t < 2; t++) {
		if (own_t != t || (!two && t == 1)) {	/* the mate nearest the ball takes control */
			int n = nearest(t, bx, bz);
			if (hypotf(men[t][n].x - bx, men[t][n].z - bz) + 20 < hypotf(men[t][ctrl[t]].x - bx, men[t][ctrl[t]].z - bz) || red[t][ctrl[t]]) ctrl[t] = n;
		}
		if (t == 0 || two) control(t);
	}
	if (state != G_PLAYING) return;
	others();
	ball();
	if (tutorial && tut_state == 8 && ++tutTicks > 90) tut_state = 9;
}

void updateStateFK(void) { if (freekick) { ticks++; others(); } }

void setInputsFreeKick(float x, float y, float z)
{
	if (!freekick || own_t < 0) return;
	fkIn[0] = x; fkIn[1] = y; fkIn[2] = z;
	int t = own_t;
	kick(bx + x, bz + z, hypotf(x, z) * 2.6f, y * 2.6f, 1);
	last_t = t; freekick = 0; state = G_PLAYING; ticks = 0;
}

int isFreeKickMode(void) { return freekick; }
int getHalfValue(void) { return dirOf(0) > 0 ? 1 : 0; }

static void put(float *a, Man *m) { a[0] = m->x; a[1] = m->z; a[2] = m->x + m->dx; a[3] = m->z + m->dz; }

int getState(float *pd, int *st)
{
	int t, p, k = 0;
	for (t = 0; t < 2; t++) {
		for (p = 0; p < 11; p++) { put(pd + k, &men[t][p]); st[t * 11 + p] = men[t][p].st; k += 4; }
	}
	for (p = 0; p < 3; p++) { put(pd + k, &refs[p]); st[22 + p] = state == G_PLAYING ? 1 : 0; k += 4; }
	pd[k] = bx; pd[k + 1] = by; pd[k + 2] = bz;
	Man *c = &men[0][ctrl[0]];
	pd[k + 3] = c->x; pd[k + 4] = c->z; pd[k + 5] = c->x + c->dx * 10; pd[k + 6] = c->z + c->dz * 10;
	return state;
}
int getOnlineState(float *pd, int *st) { return getState(pd, st); }
int getOnlineStatus(void) { return 10; }
int getMatchTime(void) { return (int)clockMs; }
void setMatchTime(int min) { clockMs = min * 60000.0; }
void setSecondPart(void) { half = 1; clockMs = HALF_MS; restart(G_START, 1, 0, 0); }
void release(int timeWait) { if (state == G_HALFTIME) { half = 1; restart(G_START, 1, 0, 0); claquetes = 1; } }
void closeLibrary(int online) { state = G_END; freekick = 0; offCards = 0; }	/* the tutorial turns cards off before init */
int getLocalGoals(void) { return goalsT[0]; }
int getVisitorGoals(void) { return goalsT[1]; }
int getForceStatus(void) { return (int)force[0]; }
int collisionType(void) { int c = collision; collision = -1; return c; }
int setKeepersHandPosition(float x0, float y0, float z0, float x1, float y1, float z1, int c0, int c1)
{
	hands[0] = x0; hands[1] = y0; hands[2] = z0; hands[3] = x1; hands[4] = y1; hands[5] = z1;
	return 0;
}
int getControlledHasBall(void) { return own_t == 0 && own_p == ctrl[0]; }
void setKeeperDefense(int t, float d) { keeperDef[t & 1] = d; }
void setStatsPlayer(int t, int p, float speed, float shoot, float defense, float technic, float stamina, float en)
{
	if (p < 0 || p > 9) return;
	speedStat[t & 1][p] = speed; shootStat[t & 1][p] = shoot; defStat[t & 1][p] = defense; techStat[t & 1][p] = technic; energy[t & 1][p] = en > 0 ? en : 99;
}
#define OK(t, p) ((t) >= 0 && (t) < 2 && (p) >= 0 && (p) < 10)
float getEnergy(int t, int p) { return OK(t, p) ? energy[t][p] : 99; }
int getTotalShots(int t, int p) { return OK(t, p) ? shots[t][p] : 0; }
int getTotalShotsToGate(int t, int p) { return OK(t, p) ? gate[t][p] : 0; }
int getGoalsPlayer(int t, int p) { return OK(t, p) ? goalsP[t][p] : 0; }
int getRedCards(int t, int p) { return OK(t, p) ? red[t][p] : 0; }
int getYellowCards(int t, int p) { return OK(t, p) ? yellow[t][p] : 0; }
int getFaults(int t, int p) { return OK(t, p) ? faults[t][p] : 0; }
int getCorners(int t) { return corners[t & 1]; }
int getOutsides(int t) { return 0; }	/* offsides: the stand-in calls none */
int getTotalPasses(int t, int p) { return OK(t, p) ? passes[t][p] : 0; }
int getSuccessfulPasses(int t, int p) { return OK(t, p) ? passOk[t][p] : 0; }
int getPossession(int t) { int s = poss[0] + poss[1]; return s ? poss[t & 1] * 100 / s : 50; }
void getMinuteGoals(int t, int p, int *buf)
{
	int i, n = 0;
	for (i = 0; i < nGoals; i++) if (gTeam[i] == t && gPlayer[i] == p) buf[n++] = gMin[i] / 60;
}
int getTotalGoals(void) { return nGoals; }
void getGoalsStats(int *m, int *t, int *p)
{
	int i;
	for (i = 0; i < nGoals; i++) { m[i] = gMin[i]; t[i] = gTeam[i]; p[i] = gPlayer[i]; }
}
void setGoal(int t, int p, int minute)
{
	if (nGoals < MAXG) { gMin[nGoals] = minute * 60; gTeam[nGoals] = t; gPlayer[nGoals] = p; nGoals++; }
	goalsT[t & 1]++;
	if (OK(t, p)) goalsP[t][p]++;
}
void positionEvent(int type, int t, int xPos, int zPos)
{
	t &= 1;
	restart(type == 1 ? G_FREEKICK : G_START, t, clampf((float)zPos, -SIDE, SIDE), dirOf(t) * clampf((float)xPos, -LINE, LINE));
	freekick = type == 1 && t == 0;
	if (type == 1 && !freekick) state = G_START;
	lastEvTeam = t;
}
void setRedCard(int t, int p) { if (OK(t, p) && !offCards) red[t][p]++; }
void setYellowCard(int t, int p) { if (OK(t, p) && !offCards) yellow[t][p]++; }
void setOffCards(void) { offCards = 1; }
void setFireBoots(int t, int p) { if (OK(t, p)) fireBoots[t][p] = 1; }
int getIdPlayerControlled(int t) { return ctrl[t & 1]; }
int getPlayerControlledAction(void) { return men[0][ctrl[0]].st; }
int getKeeperAction(void) { return men[0][10].st; }
int getIDTeamLastEvent(void) { return lastEvTeam; }
int getLastNumberYellowCards(void) { return lastYellow; }
int fireBall(void) { return flying && fire; }
int trailBall(void) { return flying; }
int anyOneControllingBall(void) { return own_t >= 0; }
int getCurrentTutorialState(void) { return tutorial ? tut_state : -1; }
int getClaquetes(void) { int c = claquetes; claquetes = 0; return c; }
float getBallDestinationX(void) { return own_t >= 0 ? bx : bx + vx; }
float getBallDestinationZ(void) { return own_t >= 0 ? bz : bz + vz; }
float getCutProportion(void) { return (own_t == 0 && push[0]) ? cutOf() : -1.0f; }
float getCutProportionFloor(void) { return cutOf() * (0.6f - techStat[0][ctrl[0]] / 500); }
int getNetTouchPos(float *data)
{
	int t = netType;
	if (t < 0) return -1;
	memcpy(data, netData, sizeof netData);
	netType = -1;
	return t;
}
